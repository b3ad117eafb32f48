/*
 * Query client for the chat. Each method copies its arguments into a dictionary of named string
 * parameters and calls the injected client with a ChatWeb/Consulta route. Single results use
 * GetObject and lists use GetListaObjeto. The parameter names must match what the endpoint reads,
 * because a renamed key would be sent under a name it does not look for. None of these methods
 * reads or writes the cache held in _cache; every call goes to the client.
 */
using System;
using System.Collections.Generic;
using Contexto.ChatWeb.Entidades;
using Contexto.ChatWeb.Enumeradores;
using Dominio.ChatWeb.Contratos.Aplicacao;
using Dominio.ChatWeb.Especificacao;
using Dominio.ChatWeb.ObjetoValor;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.ClienteGenericos;

namespace Dominio.ChatWeb.Servicos.Aplicacao
{
    
    public class ChatWebConsultaServicoCache : IChatWebConsultaServico, IDisposable
    {
        private ICache _cache;
        private IClienteGenerico _client;


        public ChatWebConsultaServicoCache(ICache cache, IClienteGenerico client )
        {
            _cache = cache;
            _client = client;
        }
               
     
        public IEnumerable<Motorista> CarregarMotoristasPorEmpresa(int codigoEmpresa,int take, int skip)
        {

            // take and skip are sent as-is for paging. With take 20 and skip 40 the endpoint
            // receives "20" and "40", so the third page of twenty is requested.
            var par = new Dictionary<string, string>();
            par["codigoEmpresa"] = codigoEmpresa.ToString();
            par["take"] = take.ToString();
            par["skip"] = skip.ToString();

            return _client.GetListaObjeto<Motorista>("ChatWeb/Consulta/CarregarMotoristasPorEmpresa", par);
        }

       

        public Conversa CarregarConversaPorMatriculaMotorista(int matricula)
        {
            var par = new Dictionary<string, string>();
            par["matricula"] = matricula.ToString();

            return _client.GetObject<Conversa>("ChatWeb/Consulta/CarregarConversaPorMatriculaMotorista", par);
          
        }


        public ConfiguracoesAvisos CarregarConfiguracoesAvisosPorUsuario(int idUsuario)
        {
            var par = new Dictionary<string, string>();
            par["idUsuario"] = idUsuario.ToString();         
            var config = _client.GetObject<ConfiguracoesAvisos>("ChatWeb/Consulta/CarregarConfiguracoesAvisosPorUsuario",par);


            return config;
            


        }

        public IEnumerable<Grupo> CarregarGruposPorEmpresa(int codigoEmpresa, string codigoUsuario)
        {
            var par = new Dictionary<string, string>();
            par["codigoEmpresa"] = codigoEmpresa.ToString();
            // ToString on a null codigoUsuario throws NullReferenceException before any request is
            // made.
            par["codigoUsuario"] = codigoUsuario.ToString();

            var grupoChat = _client.GetListaObjeto<Grupo>("ChatWeb/Consulta/CarregarGruposPorEmpresa", par);


            return grupoChat;
        }

        public IEnumerable<Mensagem> CarregarMensagensPorConversa(int codigoConversa, int take, int skip)
        {
            var par = new Dictionary<string, string>();
            par["codigoConversa"] = codigoConversa.ToString();
            par["take"] = take.ToString();
            par["skip"] = skip.ToString();
            return _client.GetListaObjeto<Mensagem>("ChatWeb/Consulta/CarregarMensagensPorConversa", par);
        }

        public Dictionary<int, int> CarregarQuantidadeMensagensNaoLidas()
        {
            // No parameters are sent; the endpoint alone decides whose unread counts are returned.
            // The result is deserialized with integer keys.
            var par = new Dictionary<string, string>();
            
            return _client.GetObject<Dictionary<int, int>>("ChatWeb/Consulta/CarregarQuantidadeMensagensNaoLidas", par);
        }

        public IEnumerable<Mensagem> CarregarMensagemTodosPorConversa(int codigoConversa)
        {
            var par = new Dictionary<string, string>();
            par["codigoConversa"] = codigoConversa.ToString();
           
            return _client.GetListaObjeto<Mensagem>("ChatWeb/Consulta/CarregarMensagemTodosPorConversa", par);
        }

        /// <summary>
        /// There is no null check here, so a null client passed to the constructor throws when this
        /// is disposed.
        /// </summary>
        public void Dispose()
        {
            _client.Dispose();
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            var par = new Dictionary<string, string>();
            par["codigoTipoVeiculo"] = codigoTipoVeiculo.ToString();

            return _client.GetObject<TipoVeiculo>("ChatWeb/Consulta/CarregarTiposVeiculosPorCodigo", par);
        }
    }
    
}
