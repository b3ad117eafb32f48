/*
 * Receives Controle area commands by HTTP POST and forwards each one, bound from the request body,
 * to the method of the same name on the injected IControleComandoServicoDados. The actions fall
 * into two groups: saving and deleting application configuration (aplicação, scripts, tabelas
 * verticais, vinculações), and the operation assistant's messages, alerts and configurations. Each
 * action returns a RespostaComandoGenerico typed by the entity its command touches. The controller
 * adds no checks and keeps no state of its own.
 */
using System.Collections.Generic;
using System.Web.Http;
using Contexto.Controle.Entidades;
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Comandos;
using Dominio.Controle.Contratos.Dados;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Area.Controle.Controllers.Api
{
    /// <summary>
    /// Comandos do Controle servidos ao ControleComandoServico (api/Controle/Comando/...): cada
    /// ação recebe o comando no corpo do POST e devolve a resposta do serviço de dados como veio.
    /// </summary>
    public class ComandoController : ApiController
    {
        #region Campos

        /// <summary>
        /// The controller's only state, assigned once in the constructor.
        /// </summary>
        private readonly IControleComandoServicoDados _servico;

        #endregion

        #region Construtor

        /// <summary>
        /// Built through the Web API dependency resolver that Global.asax installs (IocContainer
        /// over the Unity container), so that container has to register
        /// IControleComandoServicoDados.
        /// </summary>
        public ComandoController(IControleComandoServicoDados servico)
        {
            _servico = servico;
        }

        #endregion

        #region Configuração de aplicações

        /// <summary>
        /// ActionName fixes the action segment that clients call, so renaming the C# method leaves
        /// the route unchanged. A body that does not bind reaches the service as a null comando.
        /// </summary>
        [HttpPost]
        [ActionName("SalvarAplicacao")]
        public RespostaComandoGenerico<ConfiguracaoApp> SalvarAplicacao(SalvarAplicacaoComando comando)
        {
            return _servico.SalvarAplicacao(comando);
        }

        [HttpPost]
        [ActionName("SalvarScripts")]
        public RespostaComandoGenerico<List<ConfiguracaoAppScript>> SalvarScripts(SalvarScriptsComando comando)
        {
            // This is the only action here whose response wraps a List<ConfiguracaoAppScript>
            // instead of a single entity.
            return _servico.SalvarScripts(comando);
        }

        [HttpPost]
        [ActionName("SalvarTabelasVerticais")]
        public RespostaComandoGenerico<ConfiguracaoAppTabela> SalvarTabelasVerticais(SalvarTabelasVerticaisComando comando)
        {
            return _servico.SalvarTabelasVerticais(comando);
        }

        [HttpPost]
        [ActionName("SalvarVinculacoes")]
        public RespostaComandoGenerico<ConfiguracaoAppVinculacao> SalvarVinculacoes(SalvarVinculacoesComando comando)
        {
            return _servico.SalvarVinculacoes(comando);
        }

        [HttpPost]
        [ActionName("ExcluirAplicacao")]
        public RespostaComandoGenerico<ConfiguracaoApp> ExcluirAplicacao(ExcluirAplicacaoComando comando)
        {
            return _servico.ExcluirAplicacao(comando);
        }

        #endregion

        #region Assistente de operação

        [HttpPost]
        [ActionName("ExcluirMensagem")]
        public RespostaComandoGenerico<AssistenteOpMensagens> ExcluirMensagem(ExcluirMensagensComando comando)
        {
            return _servico.ExcluirMensagem(comando);
        }

        [HttpPost]
        [ActionName("SalvarMensagemRapida")]
        public RespostaComandoGenerico<AssistenteOpMensagens> SalvarMensagemRapida(SalvarMensagemComando comando)
        {
            return _servico.SalvarMensagemRapida(comando);
        }

        [HttpPost]
        [ActionName("ExcluirAlerta")]
        public RespostaComandoGenerico<AssistenteOpAlertas> ExcluirAlerta(ExcluirAlertaComando comando)
        {
            return _servico.ExcluirAlerta(comando);
        }

        [HttpPost]
        [ActionName("SalvarAlerta")]
        public RespostaComandoGenerico<AssistenteOpAlertas> SalvarAlerta(SalvarAlertaComando comando)
        {
            return _servico.SalvarAlerta(comando);
        }

        [HttpPost]
        [ActionName("SalvarConfiguracao")]
        public RespostaComandoGenerico<AssistenteOpConfig> SalvarConfiguracao(SalvarConfiguracaoComando comando)
        {
            return _servico.SalvarConfiguracao(comando);
        }

        [HttpPost]
        [ActionName("ExcluirConfiguracao")]
        public RespostaComandoGenerico<AssistenteOpConfig> ExcluirConfiguracao(ExcluirConfiguracaoComando comando)
        {
            return _servico.ExcluirConfiguracao(comando);
        }

        #endregion
    }
}
