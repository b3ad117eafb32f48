using System;
using System.Collections.Generic;

using Dominio.Controle.Contratos.Dados;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral;

namespace Dominio.Controle.Servicos.Dados
{
    /// <summary>
    /// Serviço que consulta os dados do repositório
    /// </summary>
    [ActiveClassUnityDados]
    public class ControleConsultaServicoDados : IControleConsultaServicoDados
    {
        /// <summary>
        /// Serviço de persistência.
        /// </summary>
        private IConsultaEntidadesDominioServico<Contexto.Controle.DB.ContextoControle> _servicoBD;

        /// <summary>
        /// Serviço de consulta.
        /// </summary>
        private IControleConsultaServicoDados _servico;

        /// <summary>
        /// Serviço de cache do sistema geral.
        /// </summary>
        private ICache _cache;

        /// <summary>
        /// Instancia do serviço que consulta os dados do repositório no cache.
        /// </summary>
        private ControleConsultaServicoDadosCache _servicoComumCache;

        /// <summary>
        /// Construtor de injeção.
        /// </summary>
        /// <param name="servicoBD">Serviço de persistência.</param>
        /// <param name="cache">Serviço de comunicação com o cache da aplicação.</param>
        public ControleConsultaServicoDados(IConsultaEntidadesDominioServico<Contexto.Controle.DB.ContextoControle> servicoBD, ICache cache)
        {
            // The injected context and cache are kept so that Dispose can release the context
            // after both cache wrappers.
            _servicoBD = servicoBD;
            _cache = cache;
            // Two separate cache-backed services are built over the same context and cache.
            // Assistant-operator queries go through _servico, and configuration and vertical-table
            // queries go through _servicoComumCache.
            _servico = new ControleConsultaServicoDadosCache(new ControleConsultaServicoDadosBD(servicoBD), cache);
            // This is a second instance with its own ControleConsultaServicoDadosBD, but the
            // context service and cache passed in are the same objects as above.
            _servicoComumCache = new ControleConsultaServicoDadosCache(new ControleConsultaServicoDadosBD(_servicoBD), _cache);
        }

        /// <summary>
        /// Libera memoria
        /// </summary>
        public void Dispose()
        {
            // Both wrappers are disposed before the context they share. Reordering this so
            // _servicoBD goes first would leave the wrappers disposing over an already released
            // context.
            _servicoComumCache.Dispose();
            _servico.Dispose();
            // The context is disposed last. This class disposes it directly regardless of what the
            // wrappers do with it.
            _servicoBD.Dispose();
        }

        /// <summary>
        /// Carrega as configurações de aplicação para um aplicativo específico
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <returns>Retorna a coleção de configurações de aplicação</returns>
        public IEnumerable<Contexto.Controle.Entidades.TebelasConfiguracao.ConfiguracaoApp> CarregarAplicacoes(int codigoEmpresa)
        {
            // Every query method here logs any exception and returns null. A null result can
            // therefore mean either a failure or nothing found, and callers must treat both alike.
            try
            {
                // Results come through the cache layer, so they may not reflect a save just sent
                // through the command service.
                return _servicoComumCache.CarregarAplicacoes(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega as entidades que são configuradas para tabelas verticais.
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <returns>Lista de entidades que são configuradas.</returns>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVertical> CarregarEntidades(int codigoEmpresa)
        {
            try
            {
                // Tables configured for vertical use are loaded per company, through the shared
                // cache wrapper.
                return _servicoComumCache.CarregarEntidades(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega os campos das tabelas verticais conforme o código da tabela.
        /// </summary>
        /// <param name="codigoTabela">Código da tabela vertical.</param>
        /// <returns>Lista de campos carregados da tabela vertical.</returns>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposTabelaVertical(int codigoTabela)
        {
            try
            {
                // Fields are loaded by a single table code. The overload taking List<int> loads
                // several tables at once.
                return _servicoComumCache.CarregarCamposTabelaVertical(codigoTabela);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega os campos das configurações de aplicação para tabelas verticais.
        /// </summary>
        /// <param name="codigoConfigAppTabela">Código da às configurações de aplicação para tabelas verticais.</param>
        /// <returns>Lista de campos carregados da tabela vertical.</returns>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposConfigAppTabela(int codigoConfigAppTabela)
        {
            try
            {
                return _servicoComumCache.CarregarCamposConfigAppTabela(codigoConfigAppTabela);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega a vinculação da tabela.
        /// </summary>
        /// <param name="codigoVinculacaoTabela">Código da vinculação carregada.</param>
        /// <returns>Vinculação da tabela carregado.</returns>
        public Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela CarregarVinculacaoTabela(int codigoVinculacaoTabela)
        {
            try
            {
                // This returns a single link or null. The List<int> overload returns a collection
                // instead.
                return _servicoComumCache.CarregarVinculacaoTabela(codigoVinculacaoTabela);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega as vinculações da empresa.
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa logada.</param>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela> CarregarVinculacoes(int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarVinculacoes(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar campos das tabelas verticais.
        /// </summary>
        /// <param name="codigoTabela">Código das tabelas.</param>
        /// <returns>Retorna os campos das tabelas.</returns>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposTabelaVertical(List<int> codigoTabela)
        {
            try
            {
                // This overload takes a list of table codes. A null list or a failure inside it is
                // reported as a null return after logging.
                return _servicoComumCache.CarregarCamposTabelaVertical(codigoTabela);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar vinculações conforme a tabela.
        /// </summary>
        /// <param name="codigoVinculacaoTabela">Código da tabela.</param>
        /// <returns>Lista de vinculações.</returns>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.VinculacaoTabela> CarregarVinculacaoTabela(List<int> codigoVinculacaoTabela)
        {
            try
            {
                // This returns a collection for many link codes, in contrast to the single-code
                // overload above.
                return _servicoComumCache.CarregarVinculacaoTabela(codigoVinculacaoTabela);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar os campos das vinculações conforme a vinculação.
        /// </summary>
        /// <param name="codigoConfigAppVinculacao">Código configurado de vinculação.</param>
        /// <returns>Os campos conforme a vinculação.</returns>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposConfigAppVinculacao(int codigoConfigAppVinculacao)
        {
            try
            {
                return _servicoComumCache.CarregarCamposConfigAppVinculacao(codigoConfigAppVinculacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar os campos da tabela vertical conforme aplicação.
        /// </summary>
        /// <param name="codigoTabela">Códigoa da tabela vertical.</param>
        /// <param name="codigoAplicacao">Código da aplicação.</param>
        /// <returns>Campos da tabela vertical.</returns>
        public IEnumerable<Contexto.Controle.Entidades.TabelasVerticais.TabelaVerticalCampo> CarregarCamposConfigAppTabelaVertical(int codigoTabela, int codigoAplicacao)
        {
            try
            {
                // Both the table code and the application code are passed on, so the fields are
                // specific to that pair.
                return _servicoComumCache.CarregarCamposConfigAppTabelaVertical(codigoTabela, codigoAplicacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar mensagens rápidas para centralizar em assistente operacional.
        /// </summary>
        /// <param name="take">Números de registros desejados.</param>
        /// <param name="skip">Pular registros no banco.</param>
        /// <param name="typeOrder">Tipo de ordenação se vai ser por título ou mensagem.</param>
        /// <param name="orderAsc">Ordenação se é false ou true.</param>
        /// <param name="codigoEmpresa">Código da empresa do usuário logado.</param>
        /// <returns>Retorna uma lista de mensagens rápidas.</returns>
        public MensagensRapidas CarregarMensagensRapidas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            // Paging and ordering are passed unchanged to the inner service. For example, take 10
            // and skip 20 ask for the third page of ten, and typeOrder selects sorting by title or
            // by message.
            try
            {
                // Assistant-operator queries use _servico, not _servicoComumCache, although both
                // are cache wrappers over the same context.
                return _servico.CarregarMensagensRapidas(take, skip, typeOrder, orderAsc, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        // INICIO - Carrega alertas

        /// <summary>
        /// Carregar alertas para centralizar em assistente operacional.
        /// </summary>
        /// <param name="take">Números de registros desejados.</param>
        /// <param name="skip">Pular registros no banco.</param>
        /// <param name="typeOrder">Tipo de ordenação se vai ser por título ou mensagem.</param>
        /// <param name="orderAsc">Ordenação se é false ou true.</param>
        /// <param name="codigoEmpresa">Código da empresa do usuário logado.</param>
        /// <returns>Retorna uma lista de alertas.</returns>
        public Alertas CarregarAlertas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            try
            {
                // This uses the same paging contract as CarregarMensagensRapidas: take is the page
                // size and skip the number of records skipped before it.
                return _servico.CarregarAlertas(take, skip, typeOrder, orderAsc, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        // FIM - Carrega alertas

        // INICIO - Carrega mensagens rápidas por código

        /// <summary>
        /// Carregar uma mensagem por código.
        /// </summary>
        /// <param name="codigo">Código da mensagem.</param>
        /// <returns>Retorna uma entidade mensagem.</returns>
        public Contexto.Controle.Entidades.AssistenteOpMensagens CarregarMensagemPorCodigo(int codigo)
        {
            try
            {
                // A null return covers both a missing code and a logged exception.
                return _servico.CarregarMensagemPorCodigo(codigo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        // FIM - Carrega mensagens rápidas por código

        // INICIO - Carrega alertas por código

        /// <summary>
        /// Carregar o alerta por código.
        /// </summary>
        /// <param name="codigo">Código do alerta.</param>
        /// <returns>Retorna a entidade alerta.</returns>
        public Alerta CarregarAlertaPorCodigo(int codigo)
        {
            try
            {
                return _servico.CarregarAlertaPorCodigo(codigo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        // FIM - Carrega alertas por código

        /// <summary>
        /// Carregar configurações.
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <returns>Retorna as configurações</returns>
        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarConfiguracoes(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar operações.
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <param name="codigoOperacao">Código da operação</param>
        /// <returns>Retorna uma lista de operações</returns>
        public IEnumerable<ObjetoValor.ItemCombobox> CarregarOperacoes(int codigoEmpresa, int? codigoOperacao)
        {
            try
            {
                // A null codigoOperacao is forwarded as is. How it filters the operations is
                // decided by the inner service.
                return _servico.CarregarOperacoes(codigoEmpresa, codigoOperacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar macros
        /// </summary>
        /// <param name="codigoOperacao">Código da operação da macro</param>
        /// <returns>Retorna lista de macros</returns>
        public IEnumerable<ObjetoValor.ItemCombobox> CarregarMacros(int codigoOperacao)
        {
            try
            {
                return _servico.CarregarMacros(codigoOperacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Método responsável por carregar as aplicações verticais que estão configuradas.
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa logada.</param>
        /// <returns>Retorna as aplicações verticais.</returns>
        public IEnumerable<ObjetoValor.TabelasVerticais.Aplicacoes> CarregarAplicacoesVerticais(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarAplicacoesVerticais(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Método responsável por carregar as configurações de aplicações verticais que estão configuradas.
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa logada.</param>
        /// <returns>Retorna a configuração conforme aplicação.</returns>
        public IEnumerable<ObjetoValor.ConfiguracaoAplicacaoVertical> CarregarConfigAplicacoes(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarConfigAplicacoes(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Método responsável por carregar a aplicação conforme a empresa.
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa logada.</param>
        /// <param name="app">Mnemonico da aplicação.</param>
        /// <returns>Retorna o código da aplicação.</returns>
        public int? CarregarCodigoAplicacao(int codigoEmpresa, Enumeradores.MnemonicosAplicacoes app)
        {
            try
            {
                // The return type is already nullable, so the null returned on an exception looks
                // the same as an application not configured for the company.
                return _servico.CarregarCodigoAplicacao(codigoEmpresa, app);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar parametrização para edição em assistente operacional.
        /// </summary>
        /// <param name="codigoConfiguracao">Código da configuração a ser editada.</param>
        /// <returns>Retorna o objeto de configuração.</returns>
        public ObjetoValor.AplicacaoConfig CarregarConfiguracaoEdicao(int codigoConfiguracao)
        {
            try
            {
                // This loads the configuration used for editing. Its history is loaded separately
                // by CarregarHistorico using the same code.
                return _servico.CarregarConfiguracaoEdicao(codigoConfiguracao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar o histórico da parametrização.
        /// </summary>
        /// <param name="codigoConfiguracao">Código da configuração a ser editada.</param>
        /// <returns>Retorna o histórico da configuração.</returns>
        public IEnumerable<ObjetoValor.HistoricoConfiguracao> CarregarHistorico(int codigoConfiguracao)
        {
            try
            {
                return _servico.CarregarHistorico(codigoConfiguracao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar detalhe da macro.
        /// </summary>
        /// <param name="codigoMacro">Código das macros.</param>
        /// <returns>Retorna os detalhes da macro para serem executadas.</returns>
        public ListaMacros CarregarListaMacros(int codigoMacro)
        {
            try
            {
                // Macro details are returned by macro code, and a failure yields null rather than
                // an empty ListaMacros.
                return _servico.CarregarListaMacros(codigoMacro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
    }
}
