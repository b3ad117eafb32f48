/*
 * Wraps another IVeiculosGenericoConsultaServicoDados and forwards each query to it, so this class
 * can stand wherever that interface is expected. The one exception is the telemetry alarm load by
 * vehicle. It asks the wrapped service for the same vehicle's drivers and rewrites each alarm's
 * driver field from registration number to name. No results are stored between calls, so every
 * call reaches the wrapped service. The wrapped service must be supplied at construction, and
 * calls may then come in any order.
 */
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.Contratos.Dados;
using Dominio.VeiculosGenerico.Enumeradores;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.OData.Query;
using AlarmeEvento = Contexto.VeiculosGenerico.Entidades.AlarmeEvento;
using Setor = Contexto.VeiculosGenerico.Entidades.Setor;
using Operacoes = Contexto.VeiculosGenerico.Entidades.Operacoes;
using OperacaoVeiculoAlarmeResumo = Contexto.VeiculosGenerico.Entidades.OperacaoVeiculoAlarmeResumo;
using AlarmeEventoCache = Dominio.VeiculosGenerico.ObjetoValor.AlarmeEventoCache;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    /// <summary>
    /// Holds no state besides the wrapped service. Every member except
    /// CarregarAlarmesTelemetriaPorVeiculo passes its arguments and result through unchanged.
    /// </summary>
    public class VeiculosGenericoConsultaServicoDadosCache : IVeiculosGenericoConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// This class never disposes the wrapped service. Whoever created the service still owns
        /// it.
        /// </summary>
        private readonly IVeiculosGenericoConsultaServicoDados _servico;
 
        /// <summary>
        /// The argument is stored without a null check. With a null servico, construction succeeds,
        /// but every later call throws NullReferenceException on its first use of _servico.
        /// </summary>
        public VeiculosGenericoConsultaServicoDadosCache(IVeiculosGenericoConsultaServicoDados servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// Calling Dispose more than once does no harm here, because Dispose(bool) is empty. A
        /// subclass that overrides it gets a second call each time Dispose is repeated. After
        /// Dispose, calls still go through to the wrapped service, since nothing has been released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose, this stops the finalizer from calling Dispose(false)
            // again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases nothing here. Subclasses override it to free their own resources. disposing is
        /// false when called from the finalizer, and managed objects must not be touched then.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
           
        }
      
        /// <summary>
        /// Runs only if Dispose was never called, because Dispose() suppresses finalization. It
        /// passes false so that an override does not touch managed objects, which may already be
        /// finalized.
        /// </summary>
        ~VeiculosGenericoConsultaServicoDadosCache()
        {
            Dispose(false);
        }

        /// <summary>
        /// Swaps each alarm's Motorista from the driver's registration number (Matricula) to the
        /// driver's Nome. It changes the alarm objects in place and returns the same sequence. The
        /// names stay only if enumerating alarmes again yields the same objects, as a list does. A
        /// deferred query would run again and return fresh objects.
        /// </summary>
        public IEnumerable<AlarmeTelemetria> CarregarAlarmesTelemetriaPorVeiculo(int codigoVeiculo, List<string> status)
        {
            // The alarms are loaded before the drivers. The status list goes to the wrapped
            // service as is, and this method neither reads nor changes it.
            var alarmes = _servico.CarregarAlarmesTelemetriaPorVeiculo(codigoVeiculo, status);

            // The drivers are loaded even when the alarm load returned null or nothing.
            var motoristas = _servico.CarregarMotoristas(codigoVeiculo);

            // If either load returns null, the alarms come back unchanged, which may mean null.
            if (motoristas != null && alarmes != null)
            {
                // Motorista must not be null here, or Equals throws. Empty values are skipped
                // because no driver can match them. The alarms are split across threads, but each
                // alarm is written by one worker only, and motoristas is only read.
                alarmes
                    .Where(va => !va.Motorista.Equals(""))
                    .AsParallel()
                    .ForAll(va =>
                    {
                        // When two drivers share a Matricula, the first one wins. A driver with a
                        // null Matricula makes Equals throw. An alarm with no matching driver
                        // keeps its registration number.
                        var motorista = motoristas.FirstOrDefault(r => r.Matricula.Equals(va.Motorista));
                        // For example, an alarm whose Motorista is "0457", with a driver whose
                        // Matricula is "0457", gets that driver's Nome. An alarm holding "0999"
                        // with no such driver keeps "0999". The lookup is a linear scan of
                        // motoristas for each alarm, so the work grows with alarms times drivers.
                        if (motorista != null)
                            va.Motorista = motorista.Nome;
                    });
            }
            // The method returns the original alarmes, not the filtered query. Alarms with an
            // empty Motorista are therefore still in the result, unchanged, next to the renamed
            // ones.
            return alarmes;
        }

        public IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid()
        {
            // Passes the call through. The sequence comes back exactly as the wrapped service
            // produced it, deferred or not.
            return _servico.CarregarVeiculosParaGrid();
        }

        public IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos()
        {
            return _servico.CarregarUltimosPeriodicos();
        }


        public VeiculoItemGrid CarregarVeiculoComPeriodicos(int codigoVeiculo)
        {
            // A vehicle code that matches nothing is not handled here. Whatever the wrapped
            // service returns, null included, reaches the caller.
            return _servico.CarregarVeiculoComPeriodicos(codigoVeiculo);
        }


        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorParametro(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> list)
        {
            // dtAte, diasAnteriores and list go through untouched. Any date window built from
            // dtAte and diasAnteriores is worked out by the wrapped service, not here.
            return _servico.CarregarVeiculosAlarmesTelemetriaPorParametro(codigoVeiculo, dtAte, diasAnteriores, list);
        }

        public IEnumerable<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(FiltroUsuarioVeiculo filtro)
        {
            // The filter object is passed by reference, so any change the wrapped service makes to
            // it is seen by the caller.
            return _servico.CarregarAlarmesVeiculosRastreamentoGeral(filtro);
        }

        /// <summary>
        /// first and skip go through as given. Paging and their valid ranges are up to the wrapped
        /// service.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, List<int> codigosOperacoes, List<string> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            return _servico.CarregarVeiculosAlarmesTelemetriaPaginado(codigoVeiculo, codigosOperacoes, alarmesSelecionados, status, dataHora, maiorQue, first, skip);
        }

        public IEnumerable<AlarmeEvento> CarregarAlarmesTelemetria()
        {
            return _servico.CarregarAlarmesTelemetria();
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(ODataQueryOptions queryOptions)
        {
            // The OData options go straight through. This layer does no filtering, ordering or
            // paging of its own, so the options only take effect if the wrapped service applies
            // them.
            return _servico.CarregarVeiculosAlarmesTelemetria(queryOptions);
        }

        public IEnumerable<VeiculoOperacaoRealizada> CarregarOperacoesVeiculos()
        {
            return _servico.CarregarOperacoesVeiculos();
        }

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos()
        {
            // This overload takes no operation codes. The overload below narrows the same kind of
            // result by a list of operation codes.
            return _servico.CarregarAlarmesPendentesVeiculos();
        }

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos(List<int> codigosOperacoes)
        {
            // A null or empty codigosOperacoes is not checked here. What either one means is up to
            // the wrapped service.
            return _servico.CarregarAlarmesPendentesVeiculos(codigosOperacoes);
        }

        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            return _servico.CarregarVeiculosOperacoesAlarmesPendentes();
        }

        public IEnumerable<OperacaoVinculadaVeiculo> CarregarOperacoesVinculadasVeiculos()
        {
            return _servico.CarregarOperacoesVinculadasVeiculos();
        }

        public IEnumerable<UltimaDataAlarmeVeiculo> CarregarUltimasDatasAlarmesVeiculos(List<int> codigosAlarmes)
        {
            // codigosAlarmes goes through as given, duplicates included. Deduplication, if there
            // is any, happens in the wrapped service.
            return _servico.CarregarUltimasDatasAlarmesVeiculos(codigosAlarmes);
        }

        public Referencias CarregarReferenciasPorCodigoOperacao(int codigoOperacao)
        {
            return _servico.CarregarReferenciasPorCodigoOperacao(codigoOperacao);
        }

        public Sensores CarregarSensoresPorEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarSensoresPorEmpresa(codigoEmpresa);
        }

        public IEnumerable<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            return _servico.CarregarManutencaoVeiculo(codigosVeiculos);
        }

        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            // regraOrigem and codigoEmpresa go through unchanged. This layer does not trim or
            // change the case of the string.
            return _servico.CarregarJustificativas(regraOrigem, codigoEmpresa);
        }

        public IEnumerable<Setor> CarregarSetoresComCoordenadas(string valor, int codigoUsuario)
        {
            // valor goes to the wrapped service as typed, together with the user code that scopes
            // the sectors returned.
            return _servico.CarregarSetoresComCoordenadas(valor, codigoUsuario);
        }

        public IEnumerable<Setor> CarregarSetoresUsuario(int codigoUsuario)
        {
            return _servico.CarregarSetoresUsuario(codigoUsuario);
        }

        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            return _servico.CarregarMacroSetores(codigoEmpresa);
        }

        public IEnumerable<MacroSetorCoordenada> CarregarCoordenadasMacroSetor(int codigoMacroSetor)
        {
            return _servico.CarregarCoordenadasMacroSetor(codigoMacroSetor);
        }

        public IEnumerable<SetorArea> CarregarAreasSetor(int codigoSetor)
        {
            return _servico.CarregarAreasSetor(codigoSetor);
        }

        public IEnumerable<ReferenciaForma> ConsultaReferencias(string valor, int codigoEmpresa)
        {
            // The search string is not checked or escaped here. A null or empty valor reaches the
            // wrapped service as is.
            return _servico.ConsultaReferencias(valor, codigoEmpresa);
        }


        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            return _servico.CarregarPassagens(consultaPassagem);
        }

        public DetalhesPassagem CarregarDetalhesPassagens(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            // Nothing here checks that dataInicio comes before dataFim. A reversed range is
            // forwarded as given.
            return _servico.CarregarDetalhesPassagens(codigoVeiculo, dataInicio, dataFim);
        }

        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            return _servico.CarregarPermissoesControlePassagemTipoUsuario(codigoTipoUsuario);
        }

        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, TipoReferencia tipoReferencia)
        {
            // Both the numeric code and the TipoReferencia enum value go through. An enum value
            // outside the defined members is not rejected here.
            return _servico.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, tipoReferencia);
        }

        public DateTime BuscarDataRegistroInferior(int codigoVeiculo, DateTime dataMaxima)
        {
            // DateTime is a value type, so this cannot return null. Whatever value the wrapped
            // service returns when it finds no earlier record comes through unchanged.
            return _servico.BuscarDataRegistroInferior(codigoVeiculo, dataMaxima);
        }

        #region Repasse ao serviço

        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal(IEnumerable<int> codigosVeiculos)
        {
            // The sequence of vehicle codes is handed over as is. If it is deferred, it is
            // enumerated inside the wrapped service, not here.
            return _servico.CarregarMotoristasVeiculosTempoReal(codigosVeiculos);
        }

        public IEnumerable<int> CarregarVeiculosCodigosAlarmes(int codigoVeiculo, int codigoOperacao, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            // first and skip go through like those of the paged alarm query above. Unlike that
            // query, this one takes a single codigoOperacao and a list of alarm codes.
            return _servico.CarregarVeiculosCodigosAlarmes(codigoVeiculo, codigoOperacao, alarmesSelecionados, status, dataHora, maiorQue, first, skip);
        }

        public IEnumerable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarFiltrosUsuariosVeiculos(queryOptions);
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            return _servico.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
        }

        public IEnumerable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarOperacoes(queryOptions);
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarTiposVeiculos(queryOptions);
        }

        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo()
        {
            return _servico.CarregarVeiculosAlarmesResumo();
        }

        public Dictionary<int, AlarmeEventoCache> CarregarDescricaoAlarmeEvento()
        {
            // The dictionary is returned as the wrapped service built it. This class keeps no
            // reference to it, so every call loads the descriptions again.
            return _servico.CarregarDescricaoAlarmeEvento();
        }

        public List<MotoristaCache> CarregarMotoristas(int codigoVeiculo)
        {
            // This is the same driver load that CarregarAlarmesTelemetriaPorVeiculo makes. Callers
            // here get the raw list keyed by Matricula, with nothing merged into alarms.
            return _servico.CarregarMotoristas(codigoVeiculo);
        }

        public IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarJustificativasOData(queryOptions);
        }

        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculosAlarmes(queryOptions);
        }

        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            // A single alarm is returned as is. An unknown codigoAlarme yields whatever the
            // wrapped service returns for it.
            return _servico.CarregarAlarmePlotagem(codigoAlarme);
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade)
        {
            // condicaoBuscaHistorico and quantidade go through unchanged. Whether the history is
            // searched before or after dataBusca, and how many rows come back, is decided by the
            // wrapped service.
            return _servico.CarregarHistoricoAdicional(codigoVeiculo, dataBusca, condicaoBuscaHistorico, quantidade);
        }

        public IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            // quantidade is not checked for zero or negative values here.
            return _servico.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
        }

        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarRastreamentosHistoricos(queryOptions);
        }

        public TipoVeiculo CarregarTipoVeiculosPorCodigoVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarTipoVeiculosPorCodigoVeiculo(codigoVeiculo);
        }

        public string CarregarSetorVeiculo(int codigoVeiculo)
        {
            // The sector comes back as a plain string, passed through unchanged, null or empty
            // included.
            return _servico.CarregarSetorVeiculo(codigoVeiculo);
        }

        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            // The date range is forwarded as given, like CarregarDetalhesPassagens above. Nothing
            // here checks its order.
            return _servico.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
        }

        #endregion
    }
}
