/*
 * Read side of the chat, exposed through IChatWebConsultaServico. Every query is forwarded
 * unchanged to a ChatWebConsultaServicoCache built in the constructor from the same cache and
 * client. That class turns each call into an HTTP-style query on the client. Disposing this object
 * disposes that inner service, which in turn disposes the client, so none of these methods may be
 * called afterwards.
 */
using System;
using System.Collections.Generic;
using Contexto.ChatWeb.Entidades;
using Dominio.ChatWeb.Contratos.Aplicacao;
using Dominio.ChatWeb.ObjetoValor;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.ClienteGenericos;

namespace Dominio.ChatWeb.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class ChatWebConsultaServico : IChatWebConsultaServico, IDisposable
    {
        private readonly IClienteGenerico _client;
        private readonly IChatWebConsultaServico _servico;

        /// <summary>
        /// The inner service receives the same cache and client instances passed here, so both
        /// objects share them.
        /// </summary>
        public ChatWebConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            _servico = new ChatWebConsultaServicoCache(cache, client);

        }
     
        public IEnumerable<Motorista> CarregarMotoristasPorEmpresa(int codigoEmpresa, int take, int skip)
        {
            return _servico.CarregarMotoristasPorEmpresa(codigoEmpresa, take, skip);
        }      

        public Conversa CarregarConversaPorMatriculaMotorista(int matricula)
        {
            return _servico.CarregarConversaPorMatriculaMotorista(matricula);
        }     

        public ConfiguracoesAvisos CarregarConfiguracoesAvisosPorUsuario(int idUsuario)
        {
            return _servico.CarregarConfiguracoesAvisosPorUsuario(idUsuario);
        }

        /// <summary>
        /// codigoUsuario is a string here, and the inner service calls ToString on it, so a null
        /// value throws there.
        /// </summary>
        public IEnumerable<Grupo> CarregarGruposPorEmpresa(int codigoEmpresa, string codigoUsuario)
        {
            return _servico.CarregarGruposPorEmpresa(codigoEmpresa, codigoUsuario);
        }

        public IEnumerable<Mensagem> CarregarMensagensPorConversa(int codigoConversa, int take, int skip)
        {
            return _servico.CarregarMensagensPorConversa(codigoConversa, take, skip);
        }

        public Dictionary<int, int> CarregarQuantidadeMensagensNaoLidas()
        {
            return _servico.CarregarQuantidadeMensagensNaoLidas();
        }

        public IEnumerable<Mensagem> CarregarMensagemTodosPorConversa(int codigoConversa)
        {
            return _servico.CarregarMensagemTodosPorConversa(codigoConversa);
        }

        /// <summary>
        /// Only the inner service is disposed here. It disposes the shared client itself, so the
        /// client is released once through this chain.
        /// </summary>
        public void Dispose()
        {
            if (_servico != null)
                _servico.Dispose();
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            return _servico.CarregarTiposVeiculosPorCodigo(codigoTipoVeiculo);
        }
    }
    
}
