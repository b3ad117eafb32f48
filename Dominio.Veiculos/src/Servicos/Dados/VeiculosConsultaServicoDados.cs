/*
 * Answers vehicle-context read queries through three back ends: a cache-fronted reader, a direct
 * database reader, and the injected generic entity query service, which serves OData and
 * specification queries. Nearly every public method wraps one forwarded call in try/catch, logs
 * any exception and returns an empty list, null or a new default object, so callers get a value
 * instead of an exception. The constructor builds the database reader from the injected services
 * and hands it to the cache reader as its source, so both share one query service and one Dapper
 * repository. Tracking history is the one query composed here: a window after the search date and
 * a window before it are read with Dapper from RASTREAMENTO_HISTORICO, merged and sorted by time.
 * Disposal releases the injected query service and both readers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Contexto.Veiculos.DB;
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Enumeradores;
using Dominio.Veiculos.ObjetoValor;
using Dominio.Veiculos.Util;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura;
using InfraEstrutura.Aplicacao.Uteis;
using InfraEstrutura.Dapper;
using InfraEstrutura.Dapper.Extensions;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Types = Dalnolia.Infra.RabbitMQ.Data.Types;
using AutoMapper;
using Dominio.Veiculos.Enumerations;
using Dominio.Operacao.ObjetoValor;
using Contexto.Veiculos.Processors;
using System.Web.Http.OData.Query;
using Dominio.Geral.Especificacoes;
using Dominio.Veiculos.Especificacao;
using Dominio.Veiculos.Helpers;
using Dominio.Comum.ObjetoValor;
using LinhaDE = Dominio.Veiculos.ObjetoValor.LinhaDE;
using ListaJustificativas = Dominio.Veiculos.ObjetoValor.ListaJustificativas;
using MotoristaTabVert = Dominio.Comum.ObjetoValor.MotoristaTabVert;

namespace Dominio.Veiculos.Servicos.Dados
{
    #region Veiculos Consulta Servico Dados

    /// <summary>
    /// Serviço de Consulta de Dados do Contexto de Veiculos
    /// </summary>
    [ActiveClassUnityDados]
    public class VeiculosConsultaServicoDados : IVeiculosConsultaServicoDados, IDisposable
    {
        #region Atributos

        /// <summary>
        /// Direct database reader, built in the constructor from the injected query service, Dapper
        /// repository and common data service. It is also the data source of the cache reader.
        /// Methods that call it skip the cache.
        /// </summary>
        private readonly VeiculosConsultaServicoDadosBD _servicoVeiculosBD;
        /// <summary>
        /// Cache-fronted reader wrapping the database reader. Most public methods in the first
        /// region read through it.
        /// </summary>
        private readonly VeiculosConsultaServicoDadosCache _servicoVeiculosCache;
        /// <summary>
        /// Generic query service used for OData and specification queries. It is injected, but this
        /// class disposes it in Dispose(bool).
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<ContextoVeiculos> _servicoBD;
        /// <summary>
        /// Dapper repository used here only by CarregarHistoricoPorIntervalo. It is also passed to
        /// the database reader.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        #endregion Atributos

        #region Construtores

        /// <summary>
        /// The order of steps matters: _servicoBD must be assigned before the database reader is
        /// built, because it is passed to that reader. The cache reader must be built last, because
        /// it wraps the database reader.
        /// </summary>
        public VeiculosConsultaServicoDados(
            IConsultaEntidadesDominioServico<ContextoVeiculos> servicoBD,
            ICache cache,
            IRepositoryDapper repositoryDapper,
            Comum.Contratos.Dados.IComumConsultaServicoDados servicoComum)
        {
            this._servicoBD = servicoBD;
            this._repositoryDapper = repositoryDapper;
            // Registers the VeiculoPeriodico to VeiculoItemGrid mapping on the static AutoMapper
            // configuration. It runs again on every construction, so the mapping is global to the
            // process, not owned by this instance.
            Mapper.CreateMap<VeiculoPeriodico, VeiculoItemGrid>();


            // The database reader gets the same query service instance this class holds, so
            // disposing either one affects both.
            _servicoVeiculosBD = new VeiculosConsultaServicoDadosBD(
                this._servicoBD,
                repositoryDapper,
                servicoComum);

            // The cache reader is created with the database reader as its source, so it can only
            // be built after _servicoVeiculosBD exists.
            _servicoVeiculosCache = new VeiculosConsultaServicoDadosCache(
                    _servicoVeiculosBD,
                cache);
        }

        #endregion

        #region Destrutores

        /// <summary>
        /// Explicit disposal path. It releases the members and then suppresses finalization, so the
        /// finalizer does not run again for an object already cleaned up.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is true, the query service is released first and then the database and
        /// cache readers. When it is false (finalizer path), nothing is touched, because other
        /// managed objects may already be finalized.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Se foi explicitamente chamado, você deve descartar o recurso aqui
            if (disposing)
            {
                _servicoBD.Dispose();
                _servicoVeiculosBD.Dispose();
                _servicoVeiculosCache.Dispose();
            }

            // Nota para o dev: Embora sua classe tenha propriedades que você irá realmente descartar,
            // A classe em si não é mais responsável por isso, ela simplesmente tem outras classes que são responsáveis ​​por isso.
            // Então fica NADA aqui.
        }

        /// <summary>
        /// Finalizer path: it passes false, so Dispose(bool) skips every member and only explicit
        /// Dispose releases them.
        /// </summary>
        ~VeiculosConsultaServicoDados()
        {
            // Para impedir que seu código seja executado novamente, vamos simplesmente colocar como falso e chamar o Dispose de novo.
            Dispose(false);
        }

        #endregion
        #region Métodos Públicos
        /// <summary>
        /// ToList runs the cached sequence inside the try, so an error raised while enumerating is
        /// logged here and turned into an empty list. It does not reach the caller.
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
        /// Returns the cache reader's sequence as is. If that sequence is deferred, errors during
        /// enumeration surface at the caller, outside this catch.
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

        public IEnumerable<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(FiltroUsuarioVeiculo filtro)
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
        /// The failure result here is null, not an empty collection, so callers must null-check.
        /// </summary>
        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            try
            {
                return _servicoVeiculosCache.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Every paging and filter argument, including first, skip and nivelAcesso, is forwarded
        /// unchanged. Paging is applied by the cache reader, not here.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, List<int> codigosOperacoes, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, int nivelAcesso)
        {
            try
            {
                return _servicoVeiculosCache.CarregarVeiculosAlarmesTelemetriaPaginado(codigoVeiculo, codigosOperacoes, alarmesSelecionados, status, dataHora, timezoneSelecionado, maiorQue, first, skip, nivelAcesso);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoATelemetriaMotorista>();
            }
        }

        /// <summary>
        /// Reads straight from the database reader, so logged sessions never come from cache.
        /// </summary>
        public IEnumerable<SessaoLogadaMotorista> CarregarTodasSessoesLogadasMotorista()
        {
            try
            {
                return _servicoVeiculosBD.CarregarTodasSessoesLogadasMotorista();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SessaoLogadaMotorista>();
            }
        }

        /// <summary>
        /// The OData options drive the query in the generic service. ToList materializes inside the
        /// try, so query execution errors are caught and logged.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(ODataQueryOptions queryOptions)
        {
            try
            {
                var veiculosAlarmesTelemetria = this._servicoBD
                                                    .CarregarPorODataQuery<VeiculoATelemetriaMotorista>
                                                    (queryOptions);

                return veiculosAlarmesTelemetria.ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoATelemetriaMotorista>();
            }
        }

        /// <summary>
        /// The status strings and vehicle code pass through unchanged. An empty list comes back on
        /// any failure.
        /// </summary>
        public IEnumerable<AlarmeTelemetria> CarregarAlarmesTelemetriaPorVeiculo(int codigoVeiculo, List<string> status)
        {
            try
            {
                return _servicoVeiculosCache.CarregarAlarmesTelemetriaPorVeiculo(codigoVeiculo, status);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<AlarmeTelemetria>();
            }
        }

        public IEnumerable<Referencia> CarregarMotoristas()
        {
            try
            {
                return _servicoVeiculosCache.CarregarMotoristas();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Referencia>();
            }
        }

        /// <summary>
        /// Bypasses the cache and returns only alarm codes, with the same filter and paging
        /// parameters as the paged telemetry query, minus timezone and access level.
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
        /// Grid items come from the cache reader. The VeiculoPeriodico to VeiculoItemGrid mapping
        /// registered in the constructor exists for this kind of projection.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid()
        {
            try
            {
                return _servicoVeiculosCache.CarregarVeiculosParaGrid();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoItemGrid>();
            }
        }

        public IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos()
        {
            try
            {
                return _servicoVeiculosCache.CarregarUltimosPeriodicos();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoPeriodico>();
            }
        }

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

        /// <summary>
        /// Overload of the pending-alarm summary restricted to the given operation codes. The list
        /// goes to the cache reader unchanged.
        /// </summary>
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

        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            try
            {
                return _servicoVeiculosCache.CarregarVeiculosOperacoesAlarmesPendentes();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<OperacaoVeiculoAlarmePendentes>();
            }
        }

        /// <summary>
        /// Recalculates pending alarm totals only for the listed vehicles through the cache reader.
        /// Failure yields an empty list.
        /// </summary>
        public IEnumerable<OperacaoVeiculoAlarmePendentes> RecalcularTotalAlarmesPendentesReprocessamento(List<int> veiculos)
        {
            try
            {
                return _servicoVeiculosCache.RecalcularTotalAlarmesPendentesReprocessamento(veiculos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<OperacaoVeiculoAlarmePendentes>();
            }
        }

        public IEnumerable<AlarmeEventoSom> CarregarSonsAlarmes()
        {
            try
            {
                return _servicoVeiculosCache.CarregarSonsAlarmes();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<AlarmeEventoSom>();
            }
        }

        /// <summary>
        /// One vehicle with its periodic data, or null on failure.
        /// </summary>
        public VeiculoItemGrid CarregarVeiculoComPeriodicos(int codigoVeiculo)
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
        /// The default result is returned after the catch instead of inside it. The effect is the
        /// same: any failure yields a new, empty AlarmesPendentes, never null.
        /// </summary>
        public AlarmesPendentes CarregarAtualizacaoAlarme(int codigoEmpresa)
        {
            try
            {
                return _servicoVeiculosCache.CarregarAtualizacaoAlarme(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return new AlarmesPendentes();
        }

        /// <summary>
        /// Lines filtered by the given codes. The list is forwarded unchanged.
        /// </summary>
        public IEnumerable<Linha> CarregarLinhasPorCodigos(List<int> codigos)
        {
            try
            {
                return _servicoVeiculosCache.CarregarLinhasPorCodigos(codigos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Linha>();
            }
        }

        #endregion

        #region NGEN
        /// <summary>
        /// Returns the service's result without ToList. If that result is a deferred query,
        /// execution errors occur when the caller enumerates and are not logged here.
        /// </summary>
        public IEnumerable<VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(ODataQueryOptions queryOptions)
        {
            try
            {
                return this._servicoBD
                                                    .CarregarPorODataQuery<VinculoConvocacaoAlarme>
                                                    (queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);                
                return new List<VinculoConvocacaoAlarme>();
            }
        }

        /// <summary>
        /// Loads one alarm by code through a specification, eagerly including its events, each
        /// event's devices, its dynamic information records and its parameters, so the plotting
        /// caller needs no further lookups.
        /// </summary>
        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            try
            {                
                var especificacao = VeiculosEspecificacao.CarregarAlarmePlotagem(codigoAlarme);
                var alarmes = _servicoBD.CarregarPorEspecificacoes<VeiculoAlarme>(especificacao, t => t.AlarmesEventos,
                                                                                    t => t.AlarmesEventos.DispositivosEventos,
                                                                                    t => t.VeiculosAlarmesInfDin,
                                                                                    t => t.Parametros);
                // Yields null when the query returns null or no rows. Otherwise it yields the
                // first matching alarm.
                return alarmes != null && alarmes.Any() ? alarmes.FirstOrDefault() : null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }

            
        }



        #endregion

        #region MozaicWeb

        /// <summary>
        /// Dispatches on the search condition. Completo takes the complete path, and every other
        /// value, including Anterior and Posterior, takes the incomplete path. Neither path catches
        /// ArgumentNull for condicaoBuscaHistorico, because Equals on an enum value never sees
        /// null.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intevaloHorasPontosHistorico, bool usarGMT)
        {
            if (condicaoBuscaHistorico.Equals(CondicaoBuscaHistorico.Completo))
                return CarregarHistoricoCompleto(codigoVeiculo, dataBusca, quantidade, intevaloHorasPontosHistorico, usarGMT);
            else
                return CarregarHistoricoIncompleto(codigoVeiculo, dataBusca, quantidade, intevaloHorasPontosHistorico, usarGMT);
        }

        /// <summary>
        /// Up to quantidade points after dataBusca plus up to quantidade points before it and at
        /// dataBusca, so at most 2 × quantidade points. Each window spans
        /// intevaloHorasPontosHistorico hours.
        /// </summary>
        private IEnumerable<RastreamentoHistorico> CarregarHistoricoCompleto(
            int codigoVeiculo, 
            DateTime dataBusca, 
            int quantidade, 
            int intevaloHorasPontosHistorico,
            bool usarGMT)
        {
            try
            {
                // incluiData only changes the Anterior branch of CarregarHistoricoPorIntervalo.
                // The after-window stays strictly greater than dataBusca either way.
                var historicos = CarregarHistoricoPorIntervalo(codigoVeiculo, dataBusca, quantidade, intevaloHorasPontosHistorico, CondicaoBuscaHistorico.Posterior, usarGMT, incluiData: true)
                    .Take(quantidade)
                    .ToList();

                // With incluiData the before-window uses <=, so a point stamped exactly at
                // dataBusca is included once, in this half.
                historicos.AddRange(CarregarHistoricoPorIntervalo(codigoVeiculo, dataBusca, quantidade, intevaloHorasPontosHistorico, CondicaoBuscaHistorico.Anterior, usarGMT, incluiData: true)
                    .Take(quantidade));

                // The windows arrive newest-first (before) and oldest-first (after). This re-sorts
                // the merged list ascending on the same column that filtered it, DataHoraGMT or
                // DataHora.
                return usarGMT
                    ? historicos.OrderBy(r => r.DataHoraGMT).ToList<RastreamentoHistorico>()
                    : historicos.OrderBy(r => r.DataHora).ToList<RastreamentoHistorico>();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Same two windows as the complete path, but the before-window uses a strict &lt;. Example
        /// with dataBusca 10:00 and an interval of 2: after covers (10:00, 12:00] and before covers
        /// [08:00, 10:00), so a point at exactly 10:00 is left out.
        /// </summary>
        private IEnumerable<RastreamentoHistorico> CarregarHistoricoIncompleto(
            int codigoVeiculo, 
            DateTime dataBusca, 
            int quantidade, 
            int intevaloHorasPontosHistorico, 
            bool usarGMT)
        {
            try
            {
                var resultado = CarregarHistoricoPorIntervalo(codigoVeiculo, dataBusca, quantidade, intevaloHorasPontosHistorico, CondicaoBuscaHistorico.Posterior, usarGMT)
                    .Take(quantidade)
                    .ToList();

                resultado.AddRange(CarregarHistoricoPorIntervalo(codigoVeiculo, dataBusca, quantidade, intevaloHorasPontosHistorico, CondicaoBuscaHistorico.Anterior, usarGMT)
                    .Take(quantidade));

                // Final ordering is ascending by whichever timestamp column usarGMT selected, so
                // the result reads chronologically across both windows.
                return usarGMT
                    ? resultado.OrderBy(r => r.DataHoraGMT).ToList<RastreamentoHistorico>()
                    : resultado.OrderBy(r => r.DataHora).ToList<RastreamentoHistorico>();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Appends one time window of history rows for a vehicle to list, creating the list when
        /// none is passed, and returns it. Any exception, including the unknown-condition one,
        /// propagates to the calling method's catch.
        /// </summary>
        private List<RastreamentoHistorico> CarregarHistoricoPorIntervalo(
            int codigoVeiculo,
            DateTime data,
            int quantidade,
            int intervaloHoras,
            CondicaoBuscaHistorico condBuscaHistorico,
            bool usarGMT,
            List<RastreamentoHistorico> list = null,
            int _qtdBuscas = 0,
            bool incluiData = false)
        {
            // The column name comes from one of two fixed literals and is interpolated into the
            // SQL text, because a column name cannot be a query parameter. The filter and ORDER BY
            // both use it.
            var nomeDataHoraColuna = usarGMT
                ? "DATAHORA_GMT"
                : "DATAHORA";

            // The callers pass no list, so each call starts from a new list rather than sharing
            // results between calls.
            if (list == null)
                list = new List<RastreamentoHistorico>();

            string condicaoDataHoraIntervalo;
            string orderByCondicao;
            DateTime dataHoraIntervalo;

            switch (condBuscaHistorico)
            {
                case CondicaoBuscaHistorico.Anterior:

                    // The before-window starts intervaloHoras earlier than data. For example, data
                    // 12:00 with 6 hours gives a lower bound of 06:00.
                    dataHoraIntervalo = data.AddHours(-intervaloHoras);
                    
                    // Adds "=" to the upper comparison, turning "<" into "<=", only when
                    // incluiData is set.
                    var condicaoComparacao = incluiData ? "=" : "";

                    // With the example values and incluiData true, this yields "DATAHORA >=
                    // @DataHoraIntervalo AND DATAHORA <= @DataHora", that is, 06:00 to 12:00
                    // inclusive.
                    condicaoDataHoraIntervalo = $"{nomeDataHoraColuna} >= @DataHoraIntervalo AND {nomeDataHoraColuna} <{condicaoComparacao} @DataHora";
                    // Descending order makes FIRST keep the rows closest to data when walking
                    // backward, not the oldest in the window.
                    orderByCondicao = $"{nomeDataHoraColuna} DESC";

                    break;
                case CondicaoBuscaHistorico.Posterior:

                    // The after-window ends intervaloHoras later. For example, data 12:00 with 6
                    // hours gives an upper bound of 18:00.
                    dataHoraIntervalo = data.AddHours(intervaloHoras);
                    
                    // This bound excludes data itself and includes the window end: (12:00, 18:00]
                    // in the example.
                    condicaoDataHoraIntervalo = nomeDataHoraColuna + " > @DataHora AND " + nomeDataHoraColuna + " <= @DataHoraIntervalo";
                    // Ascending order makes FIRST keep the rows closest to data when walking
                    // forward.
                    orderByCondicao = $"{nomeDataHoraColuna} ASC";

                    break;
                default:
                    // Only Anterior and Posterior are handled here. Completo or any other value
                    // throws, which the calling method's catch logs and turns into an empty list.
                    throw new Exception("Tipo CondicaoBuscaHistorico incorreto");
            }



            // Firebird's FIRST(@Quantidade) limits rows on the server, and Take(quantidade) caps
            // them again on the client. The vehicle code, quantity and both bounds travel as
            // Dapper parameters; only the fixed column name, comparison and ORDER BY are
            // interpolated. Example: quantidade 50, Anterior, data 12:00 and 6 hours returns at
            // most the 50 newest rows between 06:00 and 12:00.
            list.AddRange(_repositoryDapper
                .GetList<RastreamentoHistorico>($@"SELECT FIRST(@Quantidade) CODIGO as Codigo, CODIGOVEICULO as CodigoVeiculo, DATAHORA as DataHora, DATAHORA_GMT as DataHoraGMT,
                        LONGITUDE as Longitude, LATITUDE as Latitude, VELOCIDADE as Velocidade, SINALCELULAR as SinalCelular, SINALGPS as SinalGps,
                        CODIGO_PENDENCIA as CodigoPendencia, PARADO as Parado, CODIGODISPOSITIVO as CodigoDispositivo, FRENAGEM as Frenagem,
                        GIROMOTOR as GiroMotor, TEMPERATURA as Temperatura, TEMPOMOVIMENTO as TempoMovimento, CHUVA as Chuva,
                        ABERTURA_PORTA as AbriuPorta, FECHAMENTO_PORTA as FechouPorta 
                    FROM RASTREAMENTO_HISTORICO 
                    WHERE CODIGOVEICULO = @CodigoVeiculo 
                    AND {condicaoDataHoraIntervalo} ORDER BY {orderByCondicao}",
                    new { Quantidade = quantidade, CodigoVeiculo = codigoVeiculo, DataHora = data, DataHoraIntervalo = dataHoraIntervalo }, 
                    true)
                .Take(quantidade));

            return list;
        }
        #endregion
        #region NGEN

        /// <summary>
        /// Materializes inside the try, so OData query failures are logged here and yield an empty
        /// list.
        /// </summary>
        public IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions)
        {
            try
            {
                var entidades = this._servicoBD
                                            .CarregarPorODataQuery<Justificativas>(queryOptions);

                return entidades.ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Justificativas>();
            }
        }

        /// <summary>
        /// The OData result is returned unmaterialized. If it is deferred, errors appear at
        /// enumeration outside this catch.
        /// </summary>
        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            try
            {
                return this._servicoBD
                                            .CarregarPorODataQuery<VeiculoAlarme>(
                                                queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAlarme>();
            }
        }

        public IEnumerable<VeiculoRastreamentoGeral> CarregarVeiculoRastreamentoGeral(ODataQueryOptions queryOptions)
        {   
            try
            {
                return this._servicoBD
                                            .CarregarPorODataQuery<VeiculoRastreamentoGeral>(
                                                queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoRastreamentoGeral>();
            }
        }

        /// <summary>
        /// User vehicle filters are queried straight through the generic service by OData, with no
        /// cache involved.
        /// </summary>
        public IEnumerable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {
            try
            {
                return this._servicoBD
                                            .CarregarPorODataQuery<FiltroUsuarioVeiculo>
                                                (queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<FiltroUsuarioVeiculo>();
            }
        }

        /// <summary>
        /// Driver vertical-table rows for one company, read through the cache reader.
        /// </summary>
        public IEnumerable<MotoristaTabVert> CarregarMotoristaTabelaVertical(int codigoEmpresa)
        {
            try
            {
                return _servicoVeiculosCache.CarregarMotoristaTabelaVertical(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<MotoristaTabVert>();
            }
        }

        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            try
            {
                return _servicoVeiculosCache.CarregarLinhas(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Linha>();
            }
        }

        /// <summary>
        /// Stores the fetched operations in the static HelperOperacoes.Operacoes and returns that
        /// static list, so every caller shares it. When the query returns null, the previously
        /// stored list, possibly null, is returned unchanged.
        /// </summary>
        public IEnumerable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions)
        {
            try
            {
                var operacoes = _servicoBD.CarregarPorODataQuery<Operacoes>(queryOptions);
                if (operacoes != null)
                    HelperOperacoes.Operacoes = operacoes.ToList();
                return HelperOperacoes.Operacoes;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Operacoes>();
            }
        }

        /// <summary>
        /// Looks up one driver by company and badge through the cache reader. The result is null on
        /// failure.
        /// </summary>
        public MotoristaTabVert CarregarMotoristaPorCracha(int codigoEmpresa, string cracha)
        {
            try
            {
                return _servicoVeiculosCache.CarregarMotoristaPorCracha(codigoEmpresa, cracha);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            try
            {
                return this._servicoBD
                                            .CarregarPorODataQuery<TipoVeiculo>(
                                                queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<TipoVeiculo>();
            }
        }

        /// <summary>
        /// Newest history points for a vehicle come straight from the database reader, bypassing
        /// the windowed query composed in this class.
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
        /// The OData options drive a direct query on tracking history, unrelated to the windowed
        /// Dapper query above.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricosOData(ODataQueryOptions queryOptions)
        {
            try
            {
                return this._servicoBD.CarregarPorODataQuery<RastreamentoHistorico>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// The failure result is null, not an empty ListaJustificativas.
        /// </summary>
        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            try
            {
                return _servicoVeiculosBD.CarregarJustificativas(regraOrigem, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// This is the only method without try/catch, so database errors propagate to the caller
        /// instead of being logged and swallowed.
        /// </summary>
        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            return _servicoVeiculosBD.CarregarTiposVeiculosPorCodigo(codigoTipoVeiculo);
        }

        /// <summary>
        /// Shapes with coordinates are read from the database reader using the OData options.
        /// Failure yields an empty list.
        /// </summary>
        public IEnumerable<Forma> ConsultarFormasComCoordenadas(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoVeiculosBD.ConsultarFormasComCoordenadas(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Forma>();
            }
        }

        public IEnumerable<Referencia> ConsultaReferencia(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoVeiculosBD.ConsultaReferencia(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Referencia>();
            }
        }

        /// <summary>
        /// Passage query parameters are bundled in ConsultaPassagem and forwarded unchanged to the
        /// database reader.
        /// </summary>
        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            try
            {
                return _servicoVeiculosBD.CarregarPassagens(consultaPassagem);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Passagens>();
            }
        }

        /// <summary>
        /// Passage details for one vehicle within the given interval. The result is null on
        /// failure.
        /// </summary>
        public DetalhesPassagem CarregarDetalhesPassagem(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            try
            {
                return _servicoVeiculosBD.CarregarDetalhesPassagem(codigoVeiculo, dataInicio, dataFim);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Both dates and both timezones are nullable and forwarded as they are. Their
        /// interpretation happens in the database reader.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(int codigoVeiculo, DateTime? dataInicio,
            DateTime? dataFim, int? timezoneInicial, int? timezoneFinal)
        {
            try
            {
                return _servicoVeiculosBD.CarregarRastreamentosHistoricos(codigoVeiculo, dataInicio, dataFim, timezoneInicial,timezoneFinal);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Permissions for one user type, or null on failure.
        /// </summary>
        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            try
            {
                return _servicoVeiculosBD.CarregarPermissoesControlePassagemTipoUsuario(codigoTipoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The codes arrive as a single string and are forwarded unchanged. Their format is defined
        /// by the database reader.
        /// </summary>
        public IEnumerable<LinhaDE> CarregarLinhaVeiculo(string codigos)
        {
            try
            {
                return _servicoVeiculosBD.CarregarLinhaVeiculo(codigos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaDE>();
            }
        }

        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal()
        {
            try
            {
                return _servicoVeiculosBD.CarregarMotoristasVeiculosTempoReal();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<EstatisticosAvlsSessoes>();
            }
        }

        /// <summary>
        /// The odometer comes back as a string. The result is null on failure, so callers cannot
        /// tell an error apart from a null value.
        /// </summary>
        public string BuscarHodometroVeiculo(int codigoVeiculo)
        {
            try
            {
                return _servicoVeiculosBD.BuscarHodometroVeiculo(codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// A write operation in this query service: failures are only logged, so the caller gets no
        /// signal that the deletion did not happen.
        /// </summary>
        public void ApagarSessoesMotoristasEventos(string codigos)
        {
            try
            {
                _servicoVeiculosBD.ApagarSessoesMotoristasEventos(codigos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public IEnumerable<MotoristaEvento> CarregarEstatisticosSessoesMotoristasEventos()
        {
            try
            {
                return _servicoVeiculosBD.CarregarEstatisticosSessoesMotoristasEventos();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<MotoristaEvento>();
            }
        }

        /// <summary>
        /// Real-time line and operation data for the synoptic view, read directly from the
        /// database. The result is an empty list on failure.
        /// </summary>
        public IEnumerable<LinhaTabelaAtualInfo> CarregarLinhasOperacoesTempoRealSinoticoVeiculos()
        {
            try
            {
                return _servicoVeiculosBD.CarregarLinhasOperacoesTempoRealSinoticoVeiculos();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaTabelaAtualInfo>();
            }
        }

        /// <summary>
        /// Maintenance records for the listed vehicles. The list is forwarded unchanged to the
        /// database reader.
        /// </summary>
        public IEnumerable<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            try
            {
                return _servicoVeiculosBD.CarregarManutencaoVeiculo(codigosVeiculos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoManutencao>();
            }
        }

        /// <summary>
        /// Vehicle update statuses are read directly from the database each call. The result is an
        /// empty list on failure.
        /// </summary>
        public IEnumerable<StatusAtualizacao> CarregarStatusVeiculos()
        {
            try
            {
                return _servicoVeiculosBD.CarregarStatusVeiculos();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<StatusAtualizacao>();
            }
        }
        #endregion

    }
    #endregion
}
