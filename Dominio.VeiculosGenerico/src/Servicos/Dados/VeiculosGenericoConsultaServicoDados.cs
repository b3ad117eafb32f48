/*
 * Serves as the read-side data service for vehicle tracking, alarms, telemetry, sectors,
 * references and route history. Each public method hands its call to one of three back ends: a
 * caching service, the database service that the cache wraps, or the generic query service that
 * runs OData and specification queries. Almost every method wraps the call in a try/catch that
 * logs the exception and returns a neutral value (an empty list, an empty dictionary, null, or the
 * input date), so callers cannot tell a failure from an empty result. History lookups are the
 * exception: they build their own SQL or LINQ and pick a strategy from the requested search
 * condition.
 */
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.Comum.Contratos.Dados;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.OData.Query;
using AlarmeEvento = Contexto.VeiculosGenerico.Entidades.AlarmeEvento;
using OperacaoVeiculoAlarmeResumo = Contexto.VeiculosGenerico.Entidades.OperacaoVeiculoAlarmeResumo;
using Operacoes = Contexto.VeiculosGenerico.Entidades.Operacoes;
using Setor = Contexto.VeiculosGenerico.Entidades.Setor;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    /// <summary>
    /// Implements the vehicle query contract as a facade. It owns the database and cache helpers it
    /// creates, so it must be disposed to release them.
    /// </summary>
    [ActiveClassUnityDados]
    public class VeiculosGenericoConsultaServicoDados : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Generic query service, used directly for OData queries, specification queries and the
        /// full-table read behind the partial history search.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<Contexto.VeiculosGenerico.DB.ContextoVeiculosGenerico> _servicoBD;
        /// <summary>
        /// Database-backed helper, created here from the injected services. The cache helper is
        /// built on top of it, and some methods call it directly to skip the cache.
        /// </summary>
        private readonly VeiculosGenericoConsultaServicoDadosBD _servicoVeiculosBD;
        /// <summary>
        /// Caching layer that wraps _servicoVeiculosBD. Methods routed here may get data served
        /// from the cache rather than a fresh database read.
        /// </summary>
        private readonly VeiculosGenericoConsultaServicoDadosCache _servicoVeiculosCache;
        /// <summary>
        /// Raw SQL repository, used here only by the complete history search. It is also handed to
        /// the database helper.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        /// <summary>
        /// Wires the two-level chain. The database helper receives the query service, the common
        /// data service and the Dapper repository, and the cache helper is then created over that
        /// database helper, so the order of these assignments matters.
        /// </summary>
        public VeiculosGenericoConsultaServicoDados(IConsultaEntidadesDominioServico<Contexto.VeiculosGenerico.DB.ContextoVeiculosGenerico> servicoBD, IRepositoryDapper repositoryDapper, IComumConsultaServicoDados servicoComum)
        {
            _repositoryDapper = repositoryDapper;
            _servicoBD = servicoBD;
            _servicoVeiculosBD = new VeiculosGenericoConsultaServicoDadosBD(_servicoBD, servicoComum, _repositoryDapper);
            // Must come after _servicoVeiculosBD is assigned, because the cache is constructed
            // over that instance; with the order reversed, the cache would receive null.
            _servicoVeiculosCache = new VeiculosGenericoConsultaServicoDadosCache(_servicoVeiculosBD);
            _repositoryDapper = repositoryDapper;
        }

        #region Dispose

        /// <summary>
        /// Standard dispose pattern. It releases the owned helpers and then suppresses
        /// finalization, since nothing remains for the finalizer to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing branch does any work; a call from the finalizer (disposing false)
        /// releases nothing, because both helpers are managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            //Se estiver disposing, chamado pelo dispose()
            if (disposing)
            {
                // Only the two helpers created in the constructor are disposed here. The injected
                // query service and Dapper repository are left alone, because their lifetime
                // belongs to whoever supplied them.
                _servicoVeiculosBD.Dispose();
                _servicoVeiculosCache.Dispose();
            }
        }

        /// <summary>
        /// Finalizer path. It calls Dispose(false), which skips the managed cleanup.
        /// </summary>
        ~VeiculosGenericoConsultaServicoDados()
        {
            Dispose(false);
        }

        #endregion Dispose

        /// <summary>
        /// Reads the telemetry alarm events from the cache and copies them into a list inside the
        /// try, so any error raised while the sequence is enumerated is logged here rather than
        /// surfacing in the caller.
        /// </summary>
        public IEnumerable<AlarmeEvento> CarregarAlarmesTelemetria()
        {
            try
            {
                return _servicoVeiculosCache.CarregarAlarmesTelemetria().ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<AlarmeEvento>();
            }
        }

        /// <summary>
        /// Passes the vehicle code, the end date, the number of previous days and the string list
        /// straight to the cache. How the period is derived from dtAte and diasAnteriores is
        /// decided there.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorParametro(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> list)
        {
            try
            {
                return _servicoVeiculosCache.CarregarVeiculosAlarmesTelemetriaPorParametro(codigoVeiculo, dtAte, diasAnteriores, list);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<VeiculoATelemetriaMotorista>();
            }
        }

        /// <summary>
        /// Loads general tracking alarms for the given user/vehicle filter through the cache. Any
        /// failure yields an empty list.
        /// </summary>
        public IEnumerable<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(Contexto.Comum.Entidades.FiltroUsuarioVeiculo filtro)
        {
            try
            {
                return _servicoVeiculosCache.CarregarAlarmesVeiculosRastreamentoGeral(filtro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<VeiculoAlarmeRastreamentoGeral>();
            }
        }

        /// <summary>
        /// Paginated telemetry alarm query. The filters (operations, selected alarms, status,
        /// optional date with the optional greater-than flag) and the first/skip values all go to
        /// the cache unchanged, so the paging is applied there.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, List<int> codigosOperacoes , List<string> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            try
            {
                return _servicoVeiculosCache.CarregarVeiculosAlarmesTelemetriaPaginado(codigoVeiculo, codigosOperacoes, alarmesSelecionados, status, dataHora, maiorQue, first, skip);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<VeiculoATelemetriaMotorista>();
            }
        }

        /// <summary>
        /// Runs the caller's OData options directly against the query service, bypassing the cache.
        /// ToList forces execution inside the try, so query errors are caught and turned into an
        /// empty list.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<VeiculoATelemetriaMotorista>(queryOptions).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<VeiculoATelemetriaMotorista>();
            }
        }

        /// <summary>
        /// Returns the telemetry alarms of one vehicle, filtered by the status strings, through the
        /// cache.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.AlarmeTelemetria> CarregarAlarmesTelemetriaPorVeiculo(int codigoVeiculo, List<string> status)
        {
            try
            {
                return _servicoVeiculosCache.CarregarAlarmesTelemetriaPorVeiculo(codigoVeiculo, status);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.AlarmeTelemetria>();
            }
        }

        /// <summary>
        /// Returns a concrete List from the cache for the vehicle's drivers. On error it returns a
        /// new empty list, never null.
        /// </summary>
        public List<Dominio.Comum.ObjetoValor.MotoristaCache> CarregarMotoristas(int codigoVeiculo)
        {
            try
            {
                return _servicoVeiculosCache.CarregarMotoristas(codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.Comum.ObjetoValor.MotoristaCache>();
            }
        }

        /// <summary>
        /// Same filter shape as the paginated telemetry query, but it takes a single operation code
        /// and integer alarm codes and returns only codes. It goes straight to the database helper,
        /// so results are never cached here.
        /// </summary>
        public IEnumerable<int> CarregarVeiculosCodigosAlarmes(int codigoVeiculo, int codigoOperacao, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            try
            {
                return _servicoVeiculosBD.CarregarVeiculosCodigosAlarmes(codigoVeiculo, codigoOperacao, alarmesSelecionados, status, dataHora, maiorQue, first, skip);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<int>();
            }
        }

        /// <summary>
        /// Grid rows for all vehicles, served through the cache.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.VeiculoItemGrid> CarregarVeiculosParaGrid()
        {
            try
            {
                return _servicoVeiculosCache.CarregarVeiculosParaGrid();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.VeiculoItemGrid>();
            }
        }

        /// <summary>
        /// Latest periodic readings per vehicle, taken from the cache.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.VeiculoPeriodico> CarregarUltimosPeriodicos()
        {
            try
            {
                return _servicoVeiculosCache.CarregarUltimosPeriodicos();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.VeiculoPeriodico>();
            }
        }

        /// <summary>
        /// Operations performed by vehicles, through the cache.
        /// </summary>
        public IEnumerable<VeiculoOperacaoRealizada> CarregarOperacoesVeiculos()
        {
            try
            {
                return _servicoVeiculosCache.CarregarOperacoesVeiculos();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<VeiculoOperacaoRealizada>();
            }
        }

        /// <summary>
        /// There are two overloads for pending alarms. This one has no filter, and the next one
        /// restricts the result to the given operation codes; both are resolved by the cache.
        /// </summary>
        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos()
        {
            try
            {
                return _servicoVeiculosCache.CarregarAlarmesPendentesVeiculos();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<VeiculoAlarmeResumo>();
            }
        }

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos(List<int> codigosOperacoes)
        {
            try
            {
                return _servicoVeiculosCache.CarregarAlarmesPendentesVeiculos(codigosOperacoes);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<VeiculoAlarmeResumo>();
            }
        }

        /// <summary>
        /// Pending alarms grouped by operation and vehicle, served through the cache.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            try
            {
                return _servicoVeiculosCache.CarregarVeiculosOperacoesAlarmesPendentes();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.OperacaoVeiculoAlarmePendentes>();
            }
        }

        /// <summary>
        /// OData query on user vehicle filters, sent to the database helper rather than the cache.
        /// </summary>
        public IEnumerable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoVeiculosBD.CarregarFiltrosUsuariosVeiculos(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<FiltroUsuarioVeiculo>();
            }
        }

        /// <summary>
        /// Telemetry rows tied to one alarm code, read from the database helper without caching.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            try
            {
                return _servicoVeiculosBD.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<VeiculoATelemetriaMotorista>();
            }
        }

        /// <summary>
        /// Unlike the other OData reads, this one returns the query service result without ToList.
        /// Any deferred work therefore runs when the caller enumerates, outside this try/catch.
        /// </summary>
        public IEnumerable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<Operacoes>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Operacoes>();
            }
        }

        /// <summary>
        /// Vehicle types by OData query. As with operations, the result is returned without being
        /// materialized first.
        /// </summary>
        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<TipoVeiculo>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<TipoVeiculo>();
            }

        }

        /// <summary>
        /// Links between operations and vehicles, through the cache.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.OperacaoVinculadaVeiculo> CarregarOperacoesVinculadasVeiculos()
        {
            try
            {
                return _servicoVeiculosCache.CarregarOperacoesVinculadasVeiculos();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.OperacaoVinculadaVeiculo>();
            }
        }

        /// <summary>
        /// Justifications by OData query, materialized with ToList so errors are handled here.
        /// </summary>
        public IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<Justificativas>(queryOptions).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Justificativas>();
            }
        }

        /// <summary>
        /// Vehicle alarms by OData query, materialized inside the try.
        /// </summary>
        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<VeiculoAlarme>(queryOptions).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<VeiculoAlarme>();
            }

        }

        /// <summary>
        /// Alarm summaries by operation and vehicle, read directly from the database helper.
        /// </summary>
        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo()
        {
            try
            {
                return _servicoVeiculosBD.CarregarVeiculosAlarmesResumo();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<OperacaoVeiculoAlarmeResumo>();
            }
        }

        /// <summary>
        /// Returns a dictionary keyed by integer, built by the database helper. On failure an empty
        /// dictionary comes back, so lookups on it find nothing rather than throwing on null.
        /// </summary>
        public Dictionary<int, Dominio.VeiculosGenerico.ObjetoValor.AlarmeEventoCache> CarregarDescricaoAlarmeEvento()
        {
            try
            {
                return _servicoVeiculosBD.CarregarDescricaoAlarmeEvento();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new Dictionary<int, Dominio.VeiculosGenerico.ObjetoValor.AlarmeEventoCache>();
            }
        }

        /// <summary>
        /// Loads a single alarm for plotting. A specification selects the alarm by code, and four
        /// member paths (dynamic info, parameters, alarm events, and the events' device events) are
        /// passed along with it.
        /// </summary>
        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            try
            {
                IEspecificacao<VeiculoAlarme> especificacao = VeiculosGenericoEspecificacao.CarregarAlarmePorCodigo(codigoAlarme);
                IEnumerable<VeiculoAlarme> listaRetorno = _servicoBD.CarregarPorEspecificacoes<VeiculoAlarme>(especificacao
                                                                                                                ,t => t.VeiculosAlarmesInfDin
                                                                                                                ,t => t.Parametros
                                                                                                                ,t => t.AlarmesEventos
                                                                                                                ,t => t.AlarmesEventos.DispositivosEventos);

                // Yields the first matching alarm, or null when the query returns null or no rows.
                // Callers must therefore handle null both for "not found" and for a logged error.
                return listaRetorno != null && listaRetorno.Any() ? listaRetorno.FirstOrDefault() : null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Dispatches on the search condition. Completo takes rows on both sides of dataBusca
        /// through raw SQL; any other value goes to the LINQ search, which reads in one direction
        /// only.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, Dominio.VeiculosGenerico.Enumeradores.CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade)
        {
            return condicaoBuscaHistorico.Equals(Dominio.VeiculosGenerico.Enumeradores.CondicaoBuscaHistorico.Completo) ? CarregarHistoricoCompleto(codigoVeiculo, dataBusca, quantidade) : CarregarHistoricoIncompleto(codigoVeiculo, dataBusca, condicaoBuscaHistorico, quantidade);
        }

        /// <summary>
        /// Builds a window of history around dataBusca. Up to quantidade rows at or before it and
        /// up to quantidade rows after it are fetched, then returned oldest first; for example,
        /// quantidade 5 yields at most 10 rows.
        /// </summary>
        private IEnumerable<RastreamentoHistorico> CarregarHistoricoCompleto(int codigoVeiculo, DateTime dataBusca, int quantidade)
        {
            try
            {
                // The same column list fills every column and select slot of the query below, so
                // adding a column means changing only this string, as long as
                // RastreamentoHistorico can map it.
                string colunas = @"CODIGO, CODIGOVEICULO, DATAHORA, LONGITUDE, 
			                    LATITUDE, VELOCIDADE, SINALCELULAR, SINALGPS, CODIGO_PENDENCIA, 
                                PARADO, CODIGODISPOSITIVO, FRENAGEM, GIROMOTOR,TEMPERATURA, 
			                    TEMPOMOVIMENTO, CHUVA, ABERTURA_PORTA, FECHAMENTO_PORTA";

                // The RASTREAMENTO CTE narrows the history to one vehicle. MENORES takes the
                // newest quantidade rows with DATAHORA <= @dataBusca (descending), and MAIORES
                // takes the oldest quantidade rows with DATAHORA > @dataBusca (ascending). FIRST
                // caps each branch, and UNION merges the two disjoint sets. Only quantidade is
                // formatted into the text; the vehicle and the date travel as named parameters.
                string sqlRetorno = string.Format(@"WITH RASTREAMENTO ({0}) AS 
		                                (SELECT {1} FROM RASTREAMENTO_HISTORICO WHERE CODIGOVEICULO = @codigoVeiculo),
	                                MENORES({2}) AS 
		                                ( SELECT FIRST {3} {4} FROM RASTREAMENTO WHERE DATAHORA <= @dataBusca ORDER BY DATAHORA DESC),
	                                MAIORES({5}) AS 
		                                (SELECT FIRST {6} {7} FROM RASTREAMENTO WHERE DATAHORA > @dataBusca ORDER BY DATAHORA ASC)

                                SELECT {8} FROM MENORES
                                UNION
                                SELECT {9} FROM MAIORES"
                                                , colunas
                                                , colunas
                                                , colunas
                                                , quantidade
                                                , colunas
                                                , colunas
                                                , quantidade
                                                , colunas
                                                , colunas
                                                , colunas);
                // The anonymous object supplies @codigoVeiculo and @dataBusca. Because the UNION
                // gives no overall order, the rows are sorted by DataHora in memory and
                // materialized inside the try.
                return _repositoryDapper.GetList<RastreamentoHistorico>(sqlRetorno, new { codigoVeiculo, dataBusca }, true)
                    .OrderBy(r => r.DataHora).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Reads in one direction from dataBusca, using strict comparisons, so a row stamped
        /// exactly at dataBusca is never returned; the Completo branch does include it, through
        /// &lt;=.
        /// </summary>
        private IEnumerable<RastreamentoHistorico> CarregarHistoricoIncompleto(int codigoVeiculo, DateTime dataBusca, Dominio.VeiculosGenerico.Enumeradores.CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade)
        {
            try
            {
                // Starts from every history row exposed by the query service. The filtering below
                // narrows it by vehicle and date.
                IQueryable<RastreamentoHistorico> rastreamentoHistorico = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();

                // Anterior returns the quantidade latest rows before dataBusca, newest first; any
                // other condition returns the quantidade earliest rows after it, oldest first.
                // With quantidade 3 and Anterior, the three records just before the date come back
                // in descending order. The query is returned without ToList, so it is evaluated
                // when the caller enumerates it.
                return condicaoBuscaHistorico.Equals(Dominio.VeiculosGenerico.Enumeradores.CondicaoBuscaHistorico.Anterior) ? rastreamentoHistorico.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora < dataBusca).OrderByDescending(r => r.DataHora).Take(quantidade) :
                    rastreamentoHistorico.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora > dataBusca).OrderBy(r => r.DataHora).Take(quantidade);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Latest alarm date per vehicle for the given alarm codes, through the cache.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.UltimaDataAlarmeVeiculo> CarregarUltimasDatasAlarmesVeiculos(List<int> codigosAlarmes)
        {
            try
            {
                return _servicoVeiculosCache.CarregarUltimasDatasAlarmesVeiculos(codigosAlarmes);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.UltimaDataAlarmeVeiculo>();
            }
        }

        /// <summary>
        /// The last quantidade history rows of one vehicle, from the database helper. Ordering and
        /// limiting are done there.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            try
            {
                return _servicoVeiculosBD.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// History by OData query, returned without materialization.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<RastreamentoHistorico>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Returns null on error, so callers cannot tell a failure from a missing operation by the
        /// result alone.
        /// </summary>
        public Dominio.VeiculosGenerico.ObjetoValor.Referencias CarregarReferenciasPorCodigoOperacao(int codigoOperacao)
        {
            try
            {
                return _servicoVeiculosCache.CarregarReferenciasPorCodigoOperacao(codigoOperacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Shape of a reference type, looked up by the type code together with the reference type
        /// enum through the cache. Returns null on failure.
        /// </summary>
        public Dominio.VeiculosGenerico.ObjetoValor.TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, Dominio.VeiculosGenerico.Enumeradores.TipoReferencia tipoReferencia)
        {
            try
            {
                return _servicoVeiculosCache.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, tipoReferencia);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Sensors for a company, from the cache. Returns null on error.
        /// </summary>
        public Dominio.VeiculosGenerico.ObjetoValor.Sensores CarregarSensoresPorEmpresa(int codigoEmpresa)
        {
            try
            {
                return _servicoVeiculosCache.CarregarSensoresPorEmpresa(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Maintenance data for the listed vehicles. The list goes to the cache as is, with no
        /// check for null or empty.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            try
            {
                return _servicoVeiculosCache.CarregarManutencaoVeiculo(codigosVeiculos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.VeiculoManutencao>();
            }
        }

        /// <summary>
        /// A single grid item for one vehicle together with its periodic data. Null comes back on
        /// error.
        /// </summary>
        public Dominio.VeiculosGenerico.ObjetoValor.VeiculoItemGrid CarregarVeiculoComPeriodicos(int codigoVeiculo)
        {
            try
            {
                return _servicoVeiculosCache.CarregarVeiculoComPeriodicos(codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Justifications for a rule origin and company. This method returns null on error, unlike
        /// CarregarJustificativasOData, which returns an empty list.
        /// </summary>
        public Dominio.VeiculosGenerico.ObjetoValor.ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            try
            {
                return _servicoVeiculosCache.CarregarJustificativas(regraOrigem, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Sectors with coordinates matching the search value for the user, through the cache.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresComCoordenadas(string valor, int codigoUsuario)
        {
            try
            {
                return _servicoVeiculosCache.CarregarSetoresComCoordenadas(valor, codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Setor>();
            }
        }

        /// <summary>
        /// Sectors visible to the user, from the cache.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresUsuario(int codigoUsuario)
        {
            try
            {
                return _servicoVeiculosCache.CarregarSetoresUsuario(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Setor>();
            }
        }

        /// <summary>
        /// Macro sectors of a company, through the cache.
        /// </summary>
        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            try
            {
                return _servicoVeiculosCache.CarregarMacroSetores(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<MacroSetor>();
            }
        }

        /// <summary>
        /// Areas of one sector, from the cache.
        /// </summary>
        public IEnumerable<SetorArea> CarregarAreasSetor(int codigoSetor)
        {
            try
            {
                return _servicoVeiculosCache.CarregarAreasSetor(codigoSetor);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<SetorArea>();
            }
        }

        /// <summary>
        /// Coordinates of one macro sector, through the cache.
        /// </summary>
        public IEnumerable<MacroSetorCoordenada> CarregarCoordenadasMacroSetor(int codigoMacroSetor)
        {
            try
            {
                return _servicoVeiculosCache.CarregarCoordenadasMacroSetor(codigoMacroSetor);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<MacroSetorCoordenada>();
            }
        }

        /// <summary>
        /// Searches references by text value within a company, through the cache.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.ReferenciaForma> ConsultaReferencias(string valor, int codigoEmpresa)
        {
            try
            {
                return _servicoVeiculosCache.ConsultaReferencias(valor, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.ReferenciaForma>();
            }
        }

        /// <summary>
        /// Passes the whole passage query object to the cache unchanged.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.Passagens> CarregarPassagens(Dominio.VeiculosGenerico.ObjetoValor.ConsultaPassagem consultaPassagem)
        {
            try
            {
                return _servicoVeiculosCache.CarregarPassagens(consultaPassagem);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.Passagens>();
            }
        }

        /// <summary>
        /// Passage details for one vehicle between dataInicio and dataFim. Returns null on error.
        /// </summary>
        public Dominio.VeiculosGenerico.ObjetoValor.DetalhesPassagem CarregarDetalhesPassagens(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            try
            {
                return _servicoVeiculosCache.CarregarDetalhesPassagens(codigoVeiculo, dataInicio, dataFim);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Passage control permissions for a user type. Returns null on error.
        /// </summary>
        public Dominio.VeiculosGenerico.ObjetoValor.PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            try
            {
                return _servicoVeiculosCache.CarregarPermissoesControlePassagemTipoUsuario(codigoTipoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Vehicle type of a given vehicle, read directly from the database helper. Returns null on
        /// error or when nothing is found.
        /// </summary>
        public TipoVeiculo CarregarTipoVeiculosPorCodigoVeiculo(int codigoVeiculo)
        {
            try
            {
                return _servicoVeiculosBD.CarregarTipoVeiculosPorCodigoVeiculo(codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Real-time driver session data for several vehicles, from the database helper without
        /// caching.
        /// </summary>
        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal(IEnumerable<int> codigosVeiculos)
        {
            try
            {
                return _servicoVeiculosBD.CarregarMotoristasVeiculosTempoReal(codigosVeiculos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<EstatisticosAvlsSessoes>();
            }
        }

        /// <summary>
        /// Returns the vehicle's sector as a string, or null when the lookup throws.
        /// </summary>
        public string CarregarSetorVeiculo(int codigoVeiculo)
        {
            try
            {
                return _servicoVeiculosBD.CarregarSetorVeiculo(codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// On failure it returns dataMaxima itself, so a caller that searches backwards receives
        /// the upper bound rather than an exception or a default date.
        /// </summary>
        public DateTime BuscarDataRegistroInferior(int codigoVeiculo, DateTime dataMaxima)
        {
            try
            {
                return _servicoVeiculosCache.BuscarDataRegistroInferior(codigoVeiculo, dataMaxima);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return dataMaxima;
            }
        }

        /// <summary>
        /// Tape measure history for one vehicle in the date range, read directly from the database
        /// helper.
        /// </summary>
        public IEnumerable<Dominio.VeiculosGenerico.ObjetoValor.HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            try
            {
                return _servicoVeiculosBD.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new List<Dominio.VeiculosGenerico.ObjetoValor.HistoricoTrena>();
            }
        }
    }
}
