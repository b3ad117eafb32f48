/*
 * Query service for the control module. Most methods turn their arguments into a dictionary of
 * named string parameters and ask the injected generic client for one object or a list from a
 * matching route under Controle/Consulta. The per-user filter methods instead go through a
 * ControleConsultaServicoCache built in the constructor over the given cache and the same client.
 * Any exception there is logged and turned into null or false. Dispose releases both the client
 * and that cache wrapper.
 */
namespace Dominio.Controle.Servicos.Aplicacao
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Contexto.Controle.Entidades.TabelasVerticais;
    using Contratos.Aplicacao;

    using Dominio.Controle.ObjetoValor;
    using Dominio.Controle.ObjetoValor.TabelasVerticais;

    using InfraEstrutura;
    using InfraEstrutura.Geral;

    using MetodosExtensao = InfraEstrutura.MetodosExtensao;

    [ActiveClassUnityAplicacao]
    public class ControleConsultaServico : IControleConsultaServico
    {
        /// <summary>
        /// Generic client that runs the remote queries here; the cache wrapper below is built over
        /// this same instance.
        /// </summary>
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Cache-backed implementation, used only for the three filter methods at the end of this
        /// class.
        /// </summary>
        private readonly IControleConsultaServico _servicoCache;
        /// <summary>
        /// The wrapper is created here rather than injected, so its cache and client are the ones
        /// passed to this service.
        /// </summary>
        public ControleConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            _servicoCache = new ControleConsultaServicoCache(cache, client);
        }

        /// <summary>
        /// Releases the client and then the cache wrapper, which shares that client.
        /// </summary>
        public void Dispose()
        {
            if (_client != null)
                _client.Dispose();
            if (_servicoCache != null)
                _servicoCache.Dispose();
        }

        /// <summary>
        /// Each query method follows the same steps. It puts every argument into a dictionary as a
        /// string, under the name the route expects. It then calls the client with a route under
        /// Controle/Consulta named after the method, using GetListaObjeto for collections and
        /// GetObject for single results.
        /// </summary>
        public IEnumerable<Contexto.Controle.Entidades.TebelasConfiguracao.ConfiguracaoApp> CarregarAplicacoes(int codigoEmpresa)
        {
            // Integers are sent in plain decimal form; for example, codigoEmpresa 15 becomes "15".
            var parameters = new Dictionary<string, string>();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetListaObjeto<Contexto.Controle.Entidades.TebelasConfiguracao.ConfiguracaoApp>("Controle/Consulta/CarregarAplicacoes", parameters);
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVertical> CarregarEntidades(int codigoEmpresa)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetListaObjeto<Contexto.Controle.Entidades.TabelasVerticais.TabelaVertical>("Controle/Consulta/CarregarEntidades", parameters);
        }
        /// <summary>
        /// Returns the fields of one vertical table; the List&lt;int&gt; overload below fetches the
        /// fields of several tables in one call.
        /// </summary>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposTabelaVertical(int codigoTabela)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoTabela"] = codigoTabela.ToString();

            return _client.GetListaObjeto<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo>("Controle/Consulta/CarregarCamposTabelaVertical", parameters);
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposConfigAppTabela(int codigoConfigAppTabela)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoConfigAppTabela"] = codigoConfigAppTabela.ToString();

            return _client.GetListaObjeto<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo>("Controle/Consulta/CarregarCamposConfigAppTabela", parameters);
        }
        /// <summary>
        /// Single-record lookup, so GetObject is used instead of GetListaObjeto.
        /// </summary>
        public Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela CarregarVinculacaoTabela(int codigoVinculacaoTabela)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoVinculacaoTabela"] = codigoVinculacaoTabela.ToString();

            return _client.GetObject<Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela>("Controle/Consulta/CarregarVinculacaoTabela", parameters);
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela> CarregarVinculacoes(int codigoEmpresa)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetListaObjeto<Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela>("Controle/Consulta/CarregarVinculacoes", parameters);
        }

        /// <summary>
        /// List overload: the codes are joined with commas, so [3, 7, 12] becomes "3,7,12", and
        /// sent to the CarregarCamposTabelaVerticalLista route instead of the single-code one. A
        /// null list throws ArgumentNullException from string.Join before any call is made.
        /// </summary>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposTabelaVertical(List<int> codigoTabela)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoTabela"] = string.Join(",", codigoTabela);

            return _client.GetListaObjeto<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo>("Controle/Consulta/CarregarCamposTabelaVerticalLista", parameters);
        }
        /// <summary>
        /// Uses the same comma-joined form as above, sent to CarregarVinculacaoTabelaLista. Unlike
        /// the single-code overload, it returns a list.
        /// </summary>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela> CarregarVinculacaoTabela(List<int> codigoVinculacaoTabela)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoVinculacaoTabela"] = string.Join(",", codigoVinculacaoTabela);

            return _client.GetListaObjeto<Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela>("Controle/Consulta/CarregarVinculacaoTabelaLista", parameters);
        }

        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposConfigAppVinculacao(int codigoConfigAppVinculacao)
        {
            var parameters = new Dictionary<string, string>();
            // Joining a one-element array gives just that number, so 42 becomes "42", the same
            // text ToString would produce.
            parameters["codigoConfigAppVinculacao"] = String.Join(",", new object[]{codigoConfigAppVinculacao});

            return _client.GetListaObjeto<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo>("Controle/Consulta/CarregarCamposConfigAppVinculacao", parameters);
        }
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposConfigAppTabelaVertical(int codigoTabela, int codigoAplicacao)
        {
            var parameters = new Dictionary<string, string>();
            // Both codes go as separate parameters, each as its plain number.
            parameters["codigoTabela"] = String.Join(",", new object[] { codigoTabela });
            parameters["codigoAplicacao"] = String.Join(",", new object[] { codigoAplicacao });

            return _client.GetListaObjeto<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo>("Controle/Consulta/CarregarCamposConfigAppTabelaVertical", parameters);
        }
        /// <summary>
        /// Paging and sorting values are forwarded unchanged as text, and orderAsc is sent as
        /// "True" or "False", as bool.ToString gives. typeOrder must not be null, since calling
        /// ToString on it would throw NullReferenceException.
        /// </summary>
        public MensagensRapidas CarregarMensagensRapidas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            var parameters = new Dictionary<string, string>();
            parameters["take"] = take.ToString();
            parameters["skip"] = skip.ToString();
            parameters["typeOrder"] = typeOrder.ToString();
            parameters["orderAsc"] = orderAsc.ToString();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetObject<Dominio.Controle.ObjetoValor.MensagensRapidas>("Controle/Consulta/CarregarMensagensRapidas", parameters);
        }
        public Contexto.Controle.Entidades.AssistenteOpMensagens CarregarMensagemPorCodigo(int codigo)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigo"] = codigo.ToString();

            return _client.GetObject<Contexto.Controle.Entidades.AssistenteOpMensagens>("Controle/Consulta/CarregarMensagemPorCodigo", parameters);
        }
        /// <summary>
        /// Takes the same paging and sorting parameters as CarregarMensagensRapidas and returns an
        /// Alertas holding the page's list and a count.
        /// </summary>
        public Dominio.Controle.ObjetoValor.Alertas CarregarAlertas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            var parameters = new Dictionary<string, string>();
            parameters["take"] = take.ToString();
            parameters["skip"] = skip.ToString();
            parameters["typeOrder"] = typeOrder.ToString();
            parameters["orderAsc"] = orderAsc.ToString();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetObject<Dominio.Controle.ObjetoValor.Alertas>("Controle/Consulta/CarregarAlertas", parameters);
        }
        public Dominio.Controle.ObjetoValor.Alerta CarregarAlertaPorCodigo(int codigo)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigo"] = codigo.ToString();

            return _client.GetObject<Dominio.Controle.ObjetoValor.Alerta>("Controle/Consulta/CarregarAlertaPorCodigo", parameters);
        }
        public Dominio.Controle.ObjetoValor.Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetObject<Dominio.Controle.ObjetoValor.Configuracoes>("Controle/Consulta/CarregarConfiguracoes", parameters);
        }
        public IEnumerable<Dominio.Controle.ObjetoValor.ItemCombobox> CarregarOperacoes(int codigoEmpresa, int? codigoOperacao)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();
            // A codigoOperacao with no value is still sent, because Nullable<int>.ToString returns
            // an empty string instead of throwing.
            parameters["codigoOperacao"] = codigoOperacao.ToString();

            return _client.GetListaObjeto<Dominio.Controle.ObjetoValor.ItemCombobox>("Controle/Consulta/CarregarOperacoes", parameters);
        }
        /// <summary>
        /// Macros are requested by operation alone, so only the operation code is sent.
        /// </summary>
        public IEnumerable<ItemCombobox> CarregarMacros(int codigoOperacao)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoOperacao"] = codigoOperacao.ToString();

            return _client.GetListaObjeto<Dominio.Controle.ObjetoValor.ItemCombobox>("Controle/Consulta/CarregarMacros", parameters);
        }
        public IEnumerable<Dominio.Controle.ObjetoValor.TabelasVerticais.Aplicacoes> CarregarAplicacoesVerticais(int codigoEmpresa)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetListaObjeto<Aplicacoes>("Controle/Consulta/CarregarAplicacoesVerticais", parameters);
        }
        public IEnumerable<ConfiguracaoAplicacaoVertical> CarregarConfigAplicacoes(int codigoEmpresa)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();

            return _client.GetListaObjeto<ConfiguracaoAplicacaoVertical>("Controle/Consulta/CarregarConfigAplicacoes", parameters);
        }
        /// <summary>
        /// The enum is sent by name: Enum.ToString gives the member name for a defined value and
        /// the digits for an undefined one.
        /// </summary>
        public int? CarregarCodigoAplicacao(int codigoEmpresa, Dominio.Controle.Enumeradores.MnemonicosAplicacoes app)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoEmpresa"] = codigoEmpresa.ToString();
            parameters["app"] = app.ToString();

            // Requesting int? lets the result come back with no application code instead of
            // forcing a number.
            return _client.GetObject<int?>("Controle/Consulta/CarregarCodigoAplicacao", parameters);
        }

        public Dominio.Controle.ObjetoValor.AplicacaoConfig CarregarConfiguracaoEdicao(int codigoConfiguracao)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoConfiguracao"] = codigoConfiguracao.ToString();

            return _client.GetObject<Dominio.Controle.ObjetoValor.AplicacaoConfig>("Controle/Consulta/CarregarConfiguracaoEdicao", parameters);
        }
        public IEnumerable<HistoricoConfiguracao> CarregarHistorico(int codigoConfiguracao)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoConfiguracao"] = codigoConfiguracao.ToString();

            return _client.GetListaObjeto<Dominio.Controle.ObjetoValor.HistoricoConfiguracao>("Controle/Consulta/CarregarHistorico", parameters);
        }
        public Dominio.Controle.ObjetoValor.ListaMacros CarregarListaMacros(int codigoMacro)
        {
            var parameters = new Dictionary<string, string>();
            parameters["codigoMacro"] = codigoMacro.ToString();

            return _client.GetObject<Dominio.Controle.ObjetoValor.ListaMacros>("Controle/Consulta/CarregarListaMacros", parameters);
        }
        /// <summary>
        /// Filter reads go to the cache wrapper. Any exception is logged and reported as null,
        /// which callers cannot tell apart from a user with no stored filter.
        /// </summary>
        public ObjetoFiltro CarregarFiltroCache(int codigoUsuario)
        {
            try
            {
                return _servicoCache.CarregarFiltroCache(codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }
        /// <summary>
        /// Any exception during removal is logged and reported as false; otherwise the wrapper's
        /// result is returned.
        /// </summary>
        public bool LimparFiltro(int codigoUsuario)
        {
            try
            {
                return _servicoCache.LimparFiltro(codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }
        /// <summary>
        /// Storing a filter follows the same pattern: a failure is logged and becomes false instead
        /// of reaching the caller.
        /// </summary>
        public bool AplicarFiltro(ObjetoFiltro filtro, int codigoUsuario)
        {
            try
            {
                return _servicoCache.AplicarFiltro(filtro, codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }
    }
}
