/*
 * Write side of the chat: each method wraps the given entity, and for messages an optional list of
 * driver Matricula values, in the matching command object. It then posts that command through the
 * injected client to a ChatWeb/Comando route and returns the RespostaComando the client
 * deserializes. No state is kept between calls apart from the client, and nothing is validated
 * locally, so any rule on the data is enforced at the receiving endpoint. Calls must happen before
 * Dispose, which releases the client.
 */
using System;
using System.Collections.Generic;
using Aplicacao.Geral.Contratos.ControleServicoCQRS;
using Aplicacao.Geral.Contratos.ControleServicoCQRS.Comandos;
using Aplicacao.Geral.Contratos.ControleServicoCQRS.Cqrs;
using Aplicacao.Geral.Dados;
using Aplicacao.Geral.Dados.Consultas;
using Aplicacao.Geral.Dados.Consultas.DashBoard.Entidade;
using Aplicacao.Geral.ObjetoValor;
using Aplicacao.Geral.ObjetoValor.ControleServicos;
using Aplicacao.Geral.Servicos.Aplicacao;
using Aplicacao.Geral.Servicos.Aplicacao.ControleServicoCQRS.Cqrs;
using Aplicacao.Geral.Servicos.Aplicacao.ControleServicoCQRS.Cqrs.Controllers;
using Aplicacao.Geral.Servicos.Dados;
using Contexto.ChatWeb.Entidades;
using Dominio.ChatWeb.Contratos.Aplicacao;
using Dominio.ChatWeb.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.ClienteGenericos;
using InfraEstrutura.Geral.Configuracoes;
using Newtonsoft.Json;

namespace Dominio.ChatWeb.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class ChatWebComandoServico :IChatWebComandoServico, IDisposable
    {
        private readonly IClienteGenerico _client;
        private readonly ICache _cache;
        
        public ChatWebComandoServico(IClienteGenerico client, ICache cache)
        {     
            _client = client;
            _cache = cache;
        }

        /// <summary>
        /// Releases the injected client, and the null check skips this when none was supplied. If
        /// the same client instance is shared with other objects, they are affected too.
        /// </summary>
        public void Dispose()
        {
            if (_client != null)
                _client.Dispose();
        }

        public RespostaComando SalvarNovoGrupo(GrupoChat grupo)
        {
            var cargaComando = new Dominio.ChatWeb.Comandos.SalvarNovoGrupoComando(grupo);
            return _client.PostObject<RespostaComando, Dominio.ChatWeb.Comandos.SalvarNovoGrupoComando>("ChatWeb/Comando/SalvarNovoGrupo",cargaComando);           
        }

        /// <summary>
        /// The route posted to is SalvarAlteracoesGrupo, spelled differently from this method's
        /// name, so anything matching on the route must use that spelling.
        /// </summary>
        public RespostaComando SalvarAteracoesGrupo(GrupoChat grupo)
        {
            var cargaComando = new Dominio.ChatWeb.Comandos.SalvarAlteracoesGrupoComando(grupo);
            return _client.PostObject<RespostaComando, Dominio.ChatWeb.Comandos.SalvarAlteracoesGrupoComando>("ChatWeb/Comando/SalvarAlteracoesGrupo", cargaComando);
        }

       public RespostaComando SalvarConfiguracoesAvisos(ConfiguracoesAvisos configuracoes)
        {
            var cargaComando = new Dominio.ChatWeb.Comandos.SalvarConfiguracoesAvisosComando(configuracoes);
            return _client.PostObject<RespostaComando, Dominio.ChatWeb.Comandos.SalvarConfiguracoesAvisosComando>("ChatWeb/Comando/SalvarConfiguracoesAvisos", cargaComando);
        }

        public RespostaComando SalvarConversa(Conversa conversa)
        {
            var cargaComando = new Dominio.ChatWeb.Comandos.SalvarConversaComando(conversa);
            return _client.PostObject<RespostaComando, Dominio.ChatWeb.Comandos.SalvarConversaComando>("ChatWeb/Comando/SalvarConversa", cargaComando);
        }

        /// <summary>
        /// matriculaMotoristas defaults to null and is passed unchanged into the command. How a
        /// null or empty list is treated depends on the command and the endpoint.
        /// </summary>
        public RespostaComando SalvarMensagem(Mensagem mensagem, List<string> matriculaMotoristas = null)
        {
            var cargaComando = new Dominio.ChatWeb.Comandos.SalvarMensagemComando(mensagem, matriculaMotoristas);
          
            return _client.PostObject<RespostaComando, Dominio.ChatWeb.Comandos.SalvarMensagemComando>("ChatWeb/Comando/SalvarMensagem", cargaComando);
        }

        public RespostaComando ExcluirIntegranteGrupo(IntegrantesGrupo integrantesGrupo)
        {
            var cargaComando = new Dominio.ChatWeb.Comandos.ExcluirIntegranteGrupoComando(integrantesGrupo);
            return _client.PostObject<RespostaComando, Dominio.ChatWeb.Comandos.ExcluirIntegranteGrupoComando>("ChatWeb/Comando/ExcluirIntegranteGrupo", cargaComando);
        }

        /// <summary>
        /// Same shape as SalvarConversa, but it uses the SalvarConversaTodos command and route.
        /// </summary>
        public RespostaComando SalvarConversaTodos(Conversa conversa)
        {
            var cargaComando = new Dominio.ChatWeb.Comandos.SalvarConversaTodosComando(conversa);
            return _client.PostObject<RespostaComando, Dominio.ChatWeb.Comandos.SalvarConversaTodosComando>("ChatWeb/Comando/SalvarConversaTodos", cargaComando);
        }
    }
}
