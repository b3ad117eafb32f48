/*
 * Web API read endpoints for generic vehicles, all backed by one injected data service. Most
 * actions pass their parameters straight to that service and return its result, often wrapped with
 * AsQueryable so that [EnableQuery] can apply OData options. A few actions do their own work: two
 * split ';'-separated operation codes, one casts an int to a search condition, and the vehicle
 * grid action merges four service results into each vehicle. The grid merge relies on the
 * AutoMapper map that the static constructor registers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Http.Filters;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using InfraEstrutura;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.Enumeradores;
using AutoMapper;
using Contexto.Comum.Entidades;
using AlarmeEvento = Contexto.VeiculosGenerico.Entidades.AlarmeEvento;
using OperacaoVeiculoAlarmeResumo = Contexto.VeiculosGenerico.Entidades.OperacaoVeiculoAlarmeResumo;
using Operacoes = Contexto.VeiculosGenerico.Entidades.Operacoes;
using Setor = Contexto.VeiculosGenerico.Entidades.Setor;


namespace Area.VeiculosGenerico.Controllers.Api
{
    public class ConsultaController : ApiController
    {
        private readonly IVeiculosGenericoConsultaServicoDados _servico;

        /// <summary>
        /// Runs once, before the type is first used. It registers the VeiculoPeriodico to
        /// VeiculoItemGrid map with AutoMapper's static API, and the grid action's Mapper.Map call
        /// needs that map to exist.
        /// </summary>
        static ConsultaController()
        {
            Mapper.CreateMap<VeiculoPeriodico, VeiculoItemGrid>();
        }

        /// <summary>
        /// The controller keeps this service and no other state; every action delegates to it.
        /// </summary>
        public ConsultaController(IVeiculosGenericoConsultaServicoDados servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// The vehicle codes come from the request body. The result is wrapped as IQueryable, but
        /// this action has no [EnableQuery], so no OData options are applied to it.
        /// </summary>
        [HttpPost]
        [ActionName("CarregarMotoristasVeiculosTempoReal")]
        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal(IEnumerable<int> codigosVeiculos)
        {
          
            var motoristasVeiculosTempoReal = _servico.CarregarMotoristasVeiculosTempoReal(codigosVeiculos);
            return motoristasVeiculosTempoReal.AsQueryable();

        }

        /// <summary>
        /// The OData options parsed from the URL go to the service. [EnableQuery] also applies the
        /// request's query options to the IQueryable returned here.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarRastreamentosHistoricos")]
        [EnableQuery]
        public IQueryable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            var rastreamentoHistoricos = _servico.CarregarRastreamentosHistoricos(queryOptions);
            return rastreamentoHistoricos.AsQueryable();
        }

        /// <summary>
        /// Both values go to the service unchanged, and the service chooses the date.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarRastreamentosHistoricosDataInferior")]
        public DateTime CarregarRastreamentosHistoricosDataInferior(int codigoVeiculo, DateTime dataMaxima)
        {
            return _servico.BuscarDataRegistroInferior(codigoVeiculo, dataMaxima);
        }

        [HttpGet]
        [ActionName("CarregarUltimosHistoricosPorQuantidade")]
        public IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            return _servico.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
        }

        [HttpGet]
        [ActionName("CarregarPermissoesControlePassagemTipoUsuario")]
        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            return _servico.CarregarPermissoesControlePassagemTipoUsuario(codigoTipoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarFiltrosUsuariosVeiculos")]
        [EnableQuery]
        public IQueryable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {
            var filtrosUsuarioVeiculo = _servico.CarregarFiltrosUsuariosVeiculos(queryOptions);
            return filtrosUsuarioVeiculo.AsQueryable();
        }

        /// <summary>
        /// The alarm list binds from repeated query-string values through [FromUri], for example
        /// alarmes=A&amp;alarmes=B.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesTelemetriaPorParametro")]
        [EnableQuery]
        public IQueryable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorParametro(int codigoVeiculo, DateTime dtAte, int diasAnteriores, [FromUri]List<string> alarmes)
        {
            var resultado = _servico.CarregarVeiculosAlarmesTelemetriaPorParametro(codigoVeiculo, dtAte, diasAnteriores, alarmes);
            return resultado.AsQueryable();
        }

        /// <summary>
        /// The service is called without any query options, so only [EnableQuery] filters, orders
        /// or pages this result.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarAlarmesTelemetria")]
        [EnableQuery]
        public IQueryable<AlarmeEvento> CarregarAlarmesTelemetria()
        {
            var resultado = _servico.CarregarAlarmesTelemetria();
            return resultado.AsQueryable();
        }

        /// <summary>
        /// There is no [EnableQuery] here, so OData options sent to this route are not applied.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme")]
        public IQueryable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            var resultado = _servico.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
            return resultado.AsQueryable();
        }

        /// <summary>
        /// Unlike the other parameters, codigosOperacoes arrives as one ';'-separated string. The
        /// paging values first and skip, and the optional date and direction, go to the service as
        /// received.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesTelemetriaPaginado")]
        public IQueryable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, string codigosOperacoes, [FromUri]List<string> alarmesSelecionados, [FromUri]List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            // Every segment must parse as an int. For example, "3;7" gives [3, 7], but a trailing
            // ';' leaves an empty segment and int.Parse throws.
            var codigosOperacoesConvertidos = codigosOperacoes.Split(';').Select(x => int.Parse(x)).ToList();
            var resultado = _servico.CarregarVeiculosAlarmesTelemetriaPaginado(codigoVeiculo, codigosOperacoesConvertidos, alarmesSelecionados, status, dataHora, maiorQue, first, skip);
            
            return resultado.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarOperacoes")]
        [EnableQuery]
        public IQueryable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions)
        {
            var operacoes = _servico.CarregarOperacoes(queryOptions);
            return operacoes.AsQueryable();
        }

        
        /// <summary>
        /// Only this action and the one at 419 take operation codes as text.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesResumos")]
        public IEnumerable<VeiculoAlarmeResumo> CarregarVeiculosAlarmesResumos(string codigosOperacoesSelecionadas)
        {
            // Blank segments are removed before conversion, so "3;7;" gives [3, 7] and "" gives an
            // empty list. Non-numeric text still makes Convert.ToInt32 throw.
            var codigosOperacoes = codigosOperacoesSelecionadas.Split(';').Where(v=>!string.IsNullOrWhiteSpace(v)).Select(v => Convert.ToInt32(v)).ToList();

            // This uses the service overload that takes operation codes. The grid action below
            // calls the overload with no arguments.
            return _servico.CarregarAlarmesPendentesVeiculos(codigosOperacoes);
        }

        /// <summary>
        /// Builds the full vehicle grid. It loads the last periodic positions, the grid vehicles,
        /// the pending-alarm summaries and the linked operations, then fills each vehicle in memory
        /// from those four results. Any exception is logged and returned to the caller as an empty
        /// list.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosGridSinVeiculosComPeriodico")]
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosGridSinVeiculosComPeriodico()
        {
            try
            {
                // All parallel workers share this one lock. Because each vehicle's whole update
                // runs under it, the updates run one at a time even though ForAll spreads them
                // across threads.
                var obj = new object();

                var periodicos = _servico.CarregarUltimosPeriodicos();
                var veiculos = _servico.CarregarVeiculosParaGrid();
                var alarmes = _servico.CarregarAlarmesPendentesVeiculos();
                var operacoesVinculadas = _servico.CarregarOperacoesVinculadasVeiculos();

                // The vehicles are filled inside this loop, and the same veiculos sequence is
                // returned at the end.
                veiculos.AsParallel().ForAll((v) =>
                {
                    lock (obj)
                    {
                        // preenche posição completa
                        if (periodicos != null)
                        {
                            // First looks for a periodic from the vehicle's own device, matched by
                            // CodigoVeiculoDispositivo.
                            var p = periodicos.FirstOrDefault(vp => vp.CodigoVeiculoDispositivo == v.CodigoVeiculoDispositivo);

                            // With no device match, only DataHora, Latitude and Longitude are
                            // taken from the vehicle's newest periodic from any device. With a
                            // match, the else branch maps every field of that periodic onto v.
                            // Mapper.Map(p, v) writes into the existing v.
                            if (p == null)
                            {
                                // For example, if the same CodigoVeiculo has periodics at 10:00
                                // and 10:05 from two other devices, the vehicle gets 10:05.
                                v.DataHora = periodicos.Where(x => x.CodigoVeiculo == v.CodigoVeiculo).Max(x => x.DataHora);
                                if (v.DataHora != null)
                                {
                                    // Finds the record holding that newest time. If none is found,
                                    // the ?. operator leaves both coordinates null.
                                    var pont = periodicos.FirstOrDefault(y => (y.CodigoVeiculo == v.CodigoVeiculo && y.DataHora == v.DataHora));
                                    v.Latitude = pont?.Latitude;
                                    v.Longitude = pont?.Longitude;
                                }
                            }
                                
                            else
                                v = Mapper.Map(p, v);
                        }
                        else
                            Logger.Info("Não retornou periódicos");
                        
                        // Alarmes pendentes
                        var veiculoAlarmePendente = alarmes.FirstOrDefault(a => a.CodigoVeiculo == v.CodigoVeiculo);
                        // A missing TotalRastreamentoGeral counts as 0. A vehicle with no summary
                        // keeps whatever count it already had.
                        if (veiculoAlarmePendente != null)
                        {
                            v.QuantidadeAlarmesPendentes = veiculoAlarmePendente.TotalRastreamentoGeral ?? 0;
                        }

                        if(operacoesVinculadas != null)
                        {
                            // Where is deferred, so this stores a filter over operacoesVinculadas.
                            // The filter runs only when the property is enumerated, for example
                            // when the response is serialized.
                            v.OperacoesVinculadasVeiculo = operacoesVinculadas.Where(r => r.CodigoVeiculo == v.CodigoVeiculo);
                        }
                        else
                            Logger.Info("Não retornou operaçãoes vinculadas");
                    }
                });

                // Vehicles with no periodic, alarm or linked operation are still returned, with
                // those fields left as loaded.
                return veiculos;
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<VeiculoItemGrid>();
            }
        }

        /// <summary>
        /// Same service call as the grid action's alarm step, exposed here as its own route.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarAlarmesPendentesVeiculos")]
        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos()
        {
            return _servico.CarregarAlarmesPendentesVeiculos();
        }

        [HttpGet]
        [ActionName("CarregarVeiculosOperacoesAlarmesPendentes")]
        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            return _servico.CarregarVeiculosOperacoesAlarmesPendentes();
        }
        
        /// <summary>
        /// Same OData pattern as the other [EnableQuery] actions: the options go to the service and
        /// are then applied to the result.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarTiposVeiculos")]
        [EnableQuery]
        public IQueryable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            var tiposVeiculo = _servico.CarregarTiposVeiculos(queryOptions);
            return tiposVeiculo.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarJustificativas")]
        [EnableQuery]
        public IQueryable<Justificativas> CarregarJustificativas(ODataQueryOptions queryOptions)
        {
            var listaJustificativas = _servico.CarregarJustificativasOData(queryOptions);
            return listaJustificativas.AsQueryable();
        }

        /// <summary>
        /// Shares its action name with the OData overload above. Web API chooses between the two by
        /// the request's parameters, and this one binds regraOrigem and codigoEmpresa.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarJustificativas")]
        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            return _servico.CarregarJustificativas(regraOrigem, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarVeiculosAlarmes")]
        [EnableQuery]
        public IQueryable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            var veiculosAlarmesOData = _servico.CarregarVeiculosAlarmes(queryOptions);
            return veiculosAlarmesOData.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarAlarmePlotagem")]
        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            return _servico.CarregarAlarmePlotagem(codigoAlarme);
        }

        /// <summary>
        /// Returns the service's CarregarVeiculosAlarmesResumo result directly; this controller
        /// caches nothing.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesResumoCache")]
        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumoCache()
        {
            return _servico.CarregarVeiculosAlarmesResumo();
        }

        [HttpGet]
        [ActionName("CarregarDescricaoAlarmeEvento")]
        public Dictionary<int, AlarmeEventoCache> CarregarDescricaoAlarmeEvento()
        {
            return _servico.CarregarDescricaoAlarmeEvento();
        }

        /// <summary>
        /// The alarm codes come from the request body as a list.
        /// </summary>
        [HttpPost]
        [ActionName("CarregarUltimasDatasAlarmesVeiculos")]
        public IEnumerable<UltimaDataAlarmeVeiculo> CarregarUltimasDatasAlarmesVeiculos(List<int> codigosAlarmes)
        {
            return _servico.CarregarUltimasDatasAlarmesVeiculos(codigosAlarmes);
        }

        [HttpGet]
        [ActionName("CarregarHistoricoAdicional")]
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca,
            int condicaoBuscaHistorico, int quantidade)
        {
            // The int is cast to CondicaoBuscaHistorico without a range check. A number outside
            // the enum still reaches the service as that raw value.
            return _servico.CarregarHistoricoAdicional(codigoVeiculo, dataBusca, (CondicaoBuscaHistorico)condicaoBuscaHistorico,
                quantidade);

        }
        
        [HttpGet]
        [ActionName("CarregarReferenciasPorCodigoOperacao")]
        public Referencias CarregarReferenciasPorCodigoOperacao(int codigoOperacao)
        {
             return _servico.CarregarReferenciasPorCodigoOperacao(codigoOperacao);
        }

        [HttpGet]
        [ActionName("ConsultaReferencias")]
        public IEnumerable<ReferenciaForma> ConsultaReferencias(string valor, int codigoEmpresa)
        {
            return _servico.ConsultaReferencias(valor, codigoEmpresa);
        }
        /// <summary>
        /// tipoReferencia is bound from the request to the TipoReferencia enum before the service
        /// is called.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarTipoReferenciaFormaPorCodigoDoTipo")]
        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, Dominio.VeiculosGenerico.Enumeradores.TipoReferencia tipoReferencia) 
        {
            return _servico.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, tipoReferencia);
        }

        [HttpGet]
        [ActionName("CarregarSensoresPorEmpresa")]
        public Sensores CarregarSensoresPorEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarSensoresPorEmpresa(codigoEmpresa);
        }

        /// <summary>
        /// The vehicle codes come from the request body, like the other POST actions.
        /// </summary>
        [HttpPost]
        [ActionName("CarregarManutencaoVeiculo")]
        public IEnumerable<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            return _servico.CarregarManutencaoVeiculo(codigosVeiculos);
        }

        /// <summary>
        /// Single-vehicle grid row built entirely by the service. The periodic, alarm and operation
        /// merge of the list action is not run here.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculoGridSinVeiculosComPeriodico")]
        public VeiculoItemGrid CarregarVeiculoGridSinVeiculosComPeriodico(int codigoVeiculo)
        {
            return _servico.CarregarVeiculoComPeriodicos(codigoVeiculo);
        }

        [HttpGet]
        [ActionName("CarregarSetoresComCoordenadas")]
        public IEnumerable<Setor> CarregarSetoresComCoordenadas(string valor, int codigoUsuario)
        {
            return _servico.CarregarSetoresComCoordenadas(valor, codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarSetoresUsuario")]
        public IEnumerable<Setor> CarregarSetoresUsuario(int codigoUsuario)
        {
            return _servico.CarregarSetoresUsuario(codigoUsuario);
        }

        /// <summary>
        /// The whole passage query arrives as one object in the request body.
        /// </summary>
        [HttpPost]
        [ActionName("CarregarPassagens")]
        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            return _servico.CarregarPassagens(consultaPassagem);
        }

        [HttpGet]
        [ActionName("CarregarDetalhesPassagens")]
        public DetalhesPassagem CarregarDetalhesPassagens(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarDetalhesPassagens(codigoVeiculo, dataInicio, dataFim);
        }

        [HttpGet]
        [ActionName("CarregarTipoVeiculosPorCodigoVeiculo")]
        public TipoVeiculo CarregarTipoVeiculosPorCodigoVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarTipoVeiculosPorCodigoVeiculo(codigoVeiculo);
        }

        [HttpGet]
        [ActionName("CarregarMacroSetores")]
        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            return _servico.CarregarMacroSetores(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarAreasSetor")]
        public IEnumerable<SetorArea> CarregarAreasSetor(int codigoSetor)
        {
            return _servico.CarregarAreasSetor(codigoSetor);
        }
        
        [HttpGet]
        [ActionName("CarregarCoordenadasMacroSetor")]
        public IEnumerable<MacroSetorCoordenada> CarregarCoordenadasMacroSetor(int codigoMacroSetor)
        {
            return _servico.CarregarCoordenadasMacroSetor(codigoMacroSetor);
        }

        [HttpGet]
        [ActionName("CarregarSetorVeiculo")]
        public string CarregarSetorVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarSetorVeiculo(codigoVeiculo);
        }

        /// <summary>
        /// The date range is passed through unchecked, so the service decides what happens if
        /// dataInicio is after dataFim.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarDadosTrena")]
        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo,DateTime dataInicio, DateTime dataFim) {
            return _servico.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
        }
    }
}
