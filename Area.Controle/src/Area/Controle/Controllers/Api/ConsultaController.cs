/*
 * Answers read-only Web API GET queries for the Controle area's vertical tables, application
 * configuration and operation assistant. Each action forwards its query-string parameters, bound
 * by name, to the injected IControleConsultaServicoDados and returns that result. The two *Lista
 * actions accept several codes as one comma-separated string. They turn it into a List<int>
 * through the private ListaCodigos helper before calling the list overloads of the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Contexto.Controle.Entidades;
using Contexto.Controle.Entidades.TabelasVerticais;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Contratos.Dados;
using Dominio.Controle.Enumeradores;
using Dominio.Controle.ObjetoValor;
using Dominio.Controle.ObjetoValor.TabelasVerticais;

namespace Area.Controle.Controllers.Api
{
    /// <summary>
    /// Consultas do Controle servidas ao ControleConsultaServico (api/Controle/Consulta/...):
    /// cada ação repassa os parâmetros da query string ao serviço de dados.
    /// </summary>
    public class ConsultaController : ApiController
    {
        #region Campos

        /// <summary>
        /// Set once in the constructor and read by every action; the controller keeps nothing else.
        /// </summary>
        private readonly IControleConsultaServicoDados _servico;

        #endregion

        #region Construtor

        /// <summary>
        /// Created by the Web API dependency resolver, which must be able to resolve
        /// IControleConsultaServicoDados, since there is no parameterless constructor.
        /// </summary>
        public ConsultaController(IControleConsultaServicoDados servico)
        {
            _servico = servico;
        }

        #endregion

        #region Tabelas verticais

        [HttpGet]
        [ActionName("CarregarAplicacoes")]
        public IEnumerable<ConfiguracaoApp> CarregarAplicacoes(int codigoEmpresa)
        {
            // Passthroughs like this bind their int parameters from the query string by name. The
            // service's result is serialized by the JSON formatter configured in Global.asax.
            return _servico.CarregarAplicacoes(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarEntidades")]
        public IEnumerable<TabelaVertical> CarregarEntidades(int codigoEmpresa)
        {
            return _servico.CarregarEntidades(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarCamposTabelaVertical")]
        public IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVertical(int codigoTabela)
        {
            return _servico.CarregarCamposTabelaVertical(codigoTabela);
        }

        /// <summary>
        /// Os códigos chegam num só valor separado por vírgulas ("3,7,9"); vazio é lista vazia.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarCamposTabelaVerticalLista")]
        public IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVerticalLista(string codigoTabela)
        {
            // Calls the List<int> overload of CarregarCamposTabelaVertical. The single-code action
            // above uses the int overload with the same service method name.
            return _servico.CarregarCamposTabelaVertical(ListaCodigos(codigoTabela));
        }

        [HttpGet]
        [ActionName("CarregarCamposConfigAppTabela")]
        public IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabela(int codigoConfigAppTabela)
        {
            return _servico.CarregarCamposConfigAppTabela(codigoConfigAppTabela);
        }

        [HttpGet]
        [ActionName("CarregarVinculacaoTabela")]
        public VinculacaoTabela CarregarVinculacaoTabela(int codigoVinculacaoTabela)
        {
            return _servico.CarregarVinculacaoTabela(codigoVinculacaoTabela);
        }

        /// <summary>
        /// Mesma codificação da lista de CarregarCamposTabelaVerticalLista ("12,15").
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVinculacaoTabelaLista")]
        public IEnumerable<VinculacaoTabela> CarregarVinculacaoTabelaLista(string codigoVinculacaoTabela)
        {
            // Also uses the List<int> overload after ListaCodigos splits the string; the
            // single-code action above passes one int.
            return _servico.CarregarVinculacaoTabela(ListaCodigos(codigoVinculacaoTabela));
        }

        [HttpGet]
        [ActionName("CarregarVinculacoes")]
        public IEnumerable<VinculacaoTabela> CarregarVinculacoes(int codigoEmpresa)
        {
            return _servico.CarregarVinculacoes(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarCamposConfigAppVinculacao")]
        public IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppVinculacao(int codigoConfigAppVinculacao)
        {
            return _servico.CarregarCamposConfigAppVinculacao(codigoConfigAppVinculacao);
        }

        [HttpGet]
        [ActionName("CarregarCamposConfigAppTabelaVertical")]
        public IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabelaVertical(int codigoTabela, int codigoAplicacao)
        {
            // Both codigoTabela and codigoAplicacao are required query parameters and go to the
            // service in that order.
            return _servico.CarregarCamposConfigAppTabelaVertical(codigoTabela, codigoAplicacao);
        }

        [HttpGet]
        [ActionName("CarregarAplicacoesVerticais")]
        public IEnumerable<Aplicacoes> CarregarAplicacoesVerticais(int codigoEmpresa)
        {
            return _servico.CarregarAplicacoesVerticais(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarConfigAplicacoes")]
        public IEnumerable<ConfiguracaoAplicacaoVertical> CarregarConfigAplicacoes(int codigoEmpresa)
        {
            return _servico.CarregarConfigAplicacoes(codigoEmpresa);
        }

        /// <summary>
        /// app chega pelo nome do membro (MnemonicosAplicacoes.ToString()); null quando a empresa
        /// não tem a aplicação.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarCodigoAplicacao")]
        public int? CarregarCodigoAplicacao(int codigoEmpresa, MnemonicosAplicacoes app)
        {
            // The service's int? goes out unchanged, so the null case reaches the client as a JSON
            // null rather than a number.
            return _servico.CarregarCodigoAplicacao(codigoEmpresa, app);
        }

        #endregion

        #region Assistente de operação

        [HttpGet]
        [ActionName("CarregarMensagensRapidas")]
        public MensagensRapidas CarregarMensagensRapidas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            // take, skip, typeOrder and orderAsc are handed to the service unchanged. The
            // controller checks none of them, so any paging and sorting limits are up to the
            // service.
            return _servico.CarregarMensagensRapidas(take, skip, typeOrder, orderAsc, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarMensagemPorCodigo")]
        public AssistenteOpMensagens CarregarMensagemPorCodigo(int codigo)
        {
            return _servico.CarregarMensagemPorCodigo(codigo);
        }

        [HttpGet]
        [ActionName("CarregarAlertas")]
        public Alertas CarregarAlertas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            return _servico.CarregarAlertas(take, skip, typeOrder, orderAsc, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarAlertaPorCodigo")]
        public Alerta CarregarAlertaPorCodigo(int codigo)
        {
            return _servico.CarregarAlertaPorCodigo(codigo);
        }

        [HttpGet]
        [ActionName("CarregarConfiguracoes")]
        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracoes(codigoEmpresa);
        }

        /// <summary>
        /// codigoOperacao vem sempre na query string, vazio quando não há filtro de operação.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarOperacoes")]
        public IEnumerable<ItemCombobox> CarregarOperacoes(int codigoEmpresa, int? codigoOperacao = null)
        {
            // Leaving codigoOperacao out of the query string binds it to null, and the service
            // receives that null.
            return _servico.CarregarOperacoes(codigoEmpresa, codigoOperacao);
        }

        [HttpGet]
        [ActionName("CarregarMacros")]
        public IEnumerable<ItemCombobox> CarregarMacros(int codigoOperacao)
        {
            return _servico.CarregarMacros(codigoOperacao);
        }

        [HttpGet]
        [ActionName("CarregarConfiguracaoEdicao")]
        public AplicacaoConfig CarregarConfiguracaoEdicao(int codigoConfiguracao)
        {
            return _servico.CarregarConfiguracaoEdicao(codigoConfiguracao);
        }

        [HttpGet]
        [ActionName("CarregarHistorico")]
        public IEnumerable<HistoricoConfiguracao> CarregarHistorico(int codigoConfiguracao)
        {
            return _servico.CarregarHistorico(codigoConfiguracao);
        }

        [HttpGet]
        [ActionName("CarregarListaMacros")]
        public ListaMacros CarregarListaMacros(int codigoMacro)
        {
            return _servico.CarregarListaMacros(codigoMacro);
        }

        #endregion

        #region Auxiliares

        /// <summary>
        /// Turns the comma-separated code string of the *Lista actions into integers, in the order
        /// they appear.
        /// </summary>
        private static List<int> ListaCodigos(string codigos)
        {
            // The blank check runs first because null would throw on Split, and a string of only
            // spaces would reach Int32.Parse as one item.
            if (String.IsNullOrWhiteSpace(codigos))
                return new List<int>();

            // RemoveEmptyEntries drops empty items between commas and Trim strips the spaces
            // around each one, so "3, 7,,9" gives [3, 7, 9]. An item of only spaces, as in "3,
            // ,9", survives the split and makes Int32.Parse throw FormatException.
            return codigos.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                          .Select(x => Int32.Parse(x.Trim()))
                          .ToList();
        }

        #endregion
    }
}
