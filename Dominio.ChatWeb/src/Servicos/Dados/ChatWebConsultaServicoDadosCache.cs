/*
 * Decorator over IChatWebConsultaServicoDados that adds caching to one query and forwards every
 * other call unchanged to the wrapped service. Only CarregarMotoristasPorEmpresa reads and fills
 * the shared cache, one entry per company and page. The other methods, including the online and
 * invalid driver sessions, always reach the wrapped service. Dispose passes through to that
 * service, so this object and the wrapped one end together.
 */
using System;
using System.Collections.Generic;
using Contexto.ChatWeb.Entidades;
using Contexto.ChatWeb.Enumeradores;
using Dominio.ChatWeb.Contratos.Dados;
using Dominio.ChatWeb.Dados.Consultas;
using Dominio.ChatWeb.Especificacao;
using Dominio.ChatWeb.ObjetoValor;
using InfraEstrutura.Geral;

namespace Dominio.ChatWeb.Servicos.Dados
{
    public class ChatWebConsultaServicoDadosCache : IChatWebConsultaServicoDados, IDisposable
    {
        private ICache _cache;
        private IChatWebConsultaServicoDados _servico;

        public ChatWebConsultaServicoDadosCache(IChatWebConsultaServicoDados servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        /// <summary>
        /// Matricula is a string at this data layer, while the application-layer service takes it
        /// as an int.
        /// </summary>
        public Conversa CarregarConversaPorMatriculaMotorista(string matricula)
        {
            return _servico.CarregarConversaPorMatriculaMotorista(matricula);
        }
        
        public IEnumerable<Motorista> CarregarMotoristasPorEmpresa(int codigoEmpresa,int take, int skip)
        {
            // The cache key is built from the company code together with take and skip, so each
            // page of a company is stored and returned on its own.
            var chave = GerarChaveCache.GetKeyMotoristasTabelaVertical(codigoEmpresa) + "_" + take + "_" + skip;
            // A null result from the cache counts as a miss. For example, codigoEmpresa 7, take
            // 20, skip 40 looks up GetKeyMotoristasTabelaVertical(7) + "_20_40".
            var motoristas = _cache.Carregar<IEnumerable<Motorista>>(chave);

            if (motoristas == null)
            {
                motoristas = _servico.CarregarMotoristasPorEmpresa(codigoEmpresa,take,skip);

                // Null results are not stored, so a query that returns null is repeated on every
                // call. An empty list is not null, so it is cached like any other result.
                if (motoristas != null)
                    _cache.Adicionar(chave, motoristas);
            }

            return motoristas;
        }

        public IEnumerable<Sessao> CarregarMotoristasOnline(int codigoEmpresa)
        {
            return _servico.CarregarMotoristasOnline(codigoEmpresa);
        }

        public IEnumerable<Sessao> CarregarMotoristasInvalido(int codigoEmpresa)
        {
            return _servico.CarregarMotoristasInvalido(codigoEmpresa);
        }

        public ConfiguracoesAvisos CarregarConfiguracoesAvisosPorUsuario(int idUsuario)
        {
            return _servico.CarregarConfiguracoesAvisosPorUsuario(idUsuario);
        }

        public IEnumerable<Grupo> CarregarGruposPorEmpresa(int codigoEmpresa, string codigoUsuario)
        {
            return _servico.CarregarGruposPorEmpresa(codigoEmpresa, codigoUsuario);
        }

        public IEnumerable<Mensagem> CarregarMensagensPorConversa(int codigoConversa, int take, int skip)
        {
            return _servico.CarregarMensagensPorConversa(codigoConversa, take, skip);
        }

        /// <summary>
        /// The unread counts are keyed by string here, unlike the Dictionary&lt;int, int&gt;
        /// returned by the application-layer services.
        /// </summary>
        public Dictionary<string,int> CarregarQuantidadeMensagensNaoLidas()
        {
            return _servico.CarregarQuantidadeMensagensNaoLidas();
        }

        public IEnumerable<Mensagem> CarregarMensagemTodosPorConversa(int codigoConversa)
        {
            return _servico.CarregarMensagemTodosPorConversa(codigoConversa);
        }

        /// <summary>
        /// The wrapped service is disposed without a null check, so a null service passed to the
        /// constructor throws here.
        /// </summary>
        public void Dispose()
        {
            _servico.Dispose();
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            return _servico.CarregarTiposVeiculosPorCodigo(codigoTipoVeiculo);
        }

        public IEnumerable<Conversa> CarregarConversas()
        {
            return _servico.CarregarConversas();
        }
    }
}
