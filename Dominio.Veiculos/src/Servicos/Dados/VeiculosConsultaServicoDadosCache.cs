/*
 * Wraps another IVeiculosConsultaServicoDados and passes most queries straight through to it. It
 * adds a read-through cache for three driver lookups: the driver reference list, the per-company
 * driver table and the real-time driver session statistics. Each cached method asks ICache under a
 * key from GerarChaveCache, and on a null result calls the wrapped service and stores the answer.
 * Two methods build on that cached data: loading alarms for a vehicle replaces driver keys with
 * driver descriptions, and the badge lookup searches the cached company table. Disposal is
 * forwarded to the wrapped service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Comum.Especificacao;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Enumeradores;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System.Web.Http.OData.Query;
using Contexto.Veiculos.Entidades;
using LinhaDE = Dominio.Veiculos.ObjetoValor.LinhaDE;
using ListaJustificativas = Dominio.Veiculos.ObjetoValor.ListaJustificativas;
using MotoristaTabVert = Dominio.Comum.ObjetoValor.MotoristaTabVert;

namespace Dominio.Veiculos.Servicos.Dados
{
    /// <summary>
    /// Implements the same interface as the service it wraps, so it can sit in front of that
    /// service without callers changing.
    /// </summary>
    public class VeiculosConsultaServicoDadosCache : IVeiculosConsultaServicoDados
    {
        #region Atributos

        /// <summary>
        /// Shared by the three read-through methods. This class never removes or replaces entries,
        /// so any expiry is left to the ICache implementation.
        /// </summary>
        private readonly ICache _cache;
        /// <summary>
        /// Receives every call this class does not answer from the cache. It is owned here, since
        /// Dispose disposes it.
        /// </summary>
        private readonly IVeiculosConsultaServicoDados _servico;

        #endregion Atributos

        #region Construtores

        /// <summary>
        /// Neither argument is checked, so a null one only fails on first use.
        /// </summary>
        public VeiculosConsultaServicoDadosCache(IVeiculosConsultaServicoDados servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        #endregion Construtores

        #region Métodos Públicos

        /// <summary>
        /// Disposes the wrapped service, then suppresses the finalizer because nothing is left for
        /// it to do.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The wrapped service is released only on an explicit Dispose. From the finalizer
        /// (disposing false) it may already have been finalized, so it is not touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                this._servico.Dispose();
        }

        /// <summary>
        /// Calls Dispose(false), which releases nothing. It only runs if Dispose() was never
        /// called.
        /// </summary>
        ~VeiculosConsultaServicoDadosCache()
        {
            this.Dispose(false);
        }
        #endregion

        /// <summary>
        /// Pass-through: returns the wrapped service's result unchanged, with no caching. Most
        /// methods below follow this pattern.
        /// </summary>
        public IEnumerable<AlarmeEvento> CarregarAlarmesTelemetria()
        {
            return _servico.CarregarAlarmesTelemetria();
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorParametro(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> list)
        {
            return _servico.CarregarVeiculosAlarmesTelemetriaPorParametro(codigoVeiculo, dtAte, diasAnteriores, list);
        }

        public IEnumerable<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(FiltroUsuarioVeiculo filtro)
        {
            return _servico.CarregarAlarmesVeiculosRastreamentoGeral(filtro);
        }

        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            return _servico.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, List<int> codigosOperacoes, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, int nivelAcesso)
        {
            return _servico.CarregarVeiculosAlarmesTelemetriaPaginado(codigoVeiculo, codigosOperacoes, alarmesSelecionados, status, dataHora, timezoneSelecionado, maiorQue, first, skip, nivelAcesso);
        }
        /// <summary>
        /// The OData options are forwarded as received, so any filtering, ordering or paging they
        /// describe is left to the wrapped service.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculosAlarmesTelemetria(queryOptions);
        }

        /// <summary>
        /// Loads the vehicle's alarms from the wrapped service, then rewrites each alarm's
        /// Motorista from a driver key to that driver's description, using the cached reference
        /// list.
        /// </summary>
        public IEnumerable<AlarmeTelemetria> CarregarAlarmesTelemetriaPorVeiculo(int codigoVeiculo, List<string> status)
        {
            var lAlarmes = _servico.CarregarAlarmesTelemetriaPorVeiculo(codigoVeiculo, status);
            var motoristas = CarregarMotoristas();
            // If either list is null, the alarms are returned as loaded. A null alarm list stays
            // null.
            if (motoristas != null && lAlarmes != null)
                lAlarmes.Where(va => !va.Motorista.Equals("")).AsParallel().ForAll(va =>
                {
                    // Matches the alarm's Motorista against ChaveEstrangeira, so each alarm scans
                    // the whole driver list. Alarms with an empty Motorista are filtered out
                    // before this and are never looked up. The loop runs in parallel, but each
                    // alarm object is written by only one thread.
                    var motorista = motoristas.FirstOrDefault(r => r.ChaveEstrangeira.Equals(va.Motorista));
                    // When no driver matches, the alarm keeps its raw key. For example, a
                    // Motorista of "123" becomes the Descricao of the reference whose
                    // ChaveEstrangeira is "123", or stays "123" if there is none.
                    if (motorista != null)
                        va.Motorista = motorista.Descricao;
                });

            return lAlarmes;
        }

        /// <summary>
        /// Answers without calling the wrapped service. Callers always get a new, empty, non-null
        /// list.
        /// </summary>
        public IEnumerable<SessaoLogadaMotorista> CarregarTodasSessoesLogadasMotorista()
        {
            return new List<SessaoLogadaMotorista>();
        }
        /// <summary>
        /// Read-through cache for the driver reference list. The key takes no parameters, so every
        /// caller shares one cached list.
        /// </summary>
        public IEnumerable<Referencia> CarregarMotoristas()
        {
            // A null result here means a cache miss and leads to a service call.
            var motoristas = _cache.Carregar<IEnumerable<Referencia>>(GerarChaveCache.GetKeyMotoristasSinVeiculos());
            if (motoristas == null)
            {
                motoristas = _servico.CarregarMotoristas();
                // Unlike the other two cached methods, the service result is passed to the cache
                // without checking for null.
                _cache.Adicionar(GerarChaveCache.GetKeyMotoristasSinVeiculos(), motoristas);
            }

            return motoristas;
        }

        public IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid()
        {
            return _servico.CarregarVeiculosParaGrid();
        }

        public IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos()
        {
            return _servico.CarregarUltimosPeriodicos();
        }

        /// <summary>
        /// <para>Data: 15/09/2017</para>
        /// <para>Método que carrega as operações realizadas por cada veículo.</para>
        /// </summary>
        public IEnumerable<VeiculoOperacaoRealizada> CarregarOperacoesVeiculos()
        {
            return _servico.CarregarOperacoesVeiculos();
        }

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos()
        {
            return _servico.CarregarAlarmesPendentesVeiculos();
        }

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos(List<int> codigosOperacoes)
        {
            return _servico.CarregarAlarmesPendentesVeiculos(codigosOperacoes);
        }

        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            return _servico.CarregarVeiculosOperacoesAlarmesPendentes();
        }
        public IEnumerable<OperacaoVeiculoAlarmePendentes> RecalcularTotalAlarmesPendentesReprocessamento(List<int> veiculos)
        {
            return _servico.RecalcularTotalAlarmesPendentesReprocessamento(veiculos);
        }
        public IEnumerable<AlarmeEventoSom> CarregarSonsAlarmes()
        {
            return _servico.CarregarSonsAlarmes();
        }
        public VeiculoItemGrid CarregarVeiculoComPeriodicos(int codigoVeiculo)
        {
            return _servico.CarregarVeiculoComPeriodicos(codigoVeiculo);
        }

        public AlarmesPendentes CarregarAtualizacaoAlarme(int codigoEmpresa)
        {
            return _servico.CarregarAtualizacaoAlarme(codigoEmpresa);
        }

        public IEnumerable<Linha> CarregarLinhasPorCodigos(List<int> codigos)
        {
            return _servico.CarregarLinhasPorCodigos(codigos);
        }

        public IEnumerable<VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVinculosConvocacoesAlarmes(queryOptions);
        }

        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            return _servico.CarregarAlarmePlotagem(codigoAlarme);
        }

        /// <summary>
        /// <para>Data: 05//2017</para>
        /// <para>Metodo que carrega mais pontos de veiculos ---- Hoje usado pelo view historico</para>
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intevaloHorasPontosHistorico, bool usarGMT)
        {
            return _servico.CarregarHistoricoAdicional(codigoVeiculo, dataBusca, condicaoBuscaHistorico, quantidade, intevaloHorasPontosHistorico, usarGMT);
        }

        #region Justificativas

        public IEnumerable<Contexto.Veiculos.Entidades.Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarJustificativasOData(queryOptions);
        }

        #endregion

        #region Veiculos

        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculosAlarmes(queryOptions);
        }

        public IEnumerable<VeiculoRastreamentoGeral> CarregarVeiculoRastreamentoGeral(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculoRastreamentoGeral(queryOptions);
        }
        public IEnumerable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarFiltrosUsuariosVeiculos(queryOptions);
        }

        /// <summary>
        /// Read-through cache for one company's driver table, keyed per codigoEmpresa. Tables of
        /// different companies are cached separately.
        /// </summary>
        public IEnumerable<MotoristaTabVert> CarregarMotoristaTabelaVertical(int codigoEmpresa)
        {
            var motoristas = _cache.Carregar<IEnumerable<MotoristaTabVert>>(GerarChaveCache.GetKeyMotoristasTabelaVertical(codigoEmpresa));
            if (motoristas == null)
            {
                motoristas = _servico.CarregarMotoristaTabelaVertical(codigoEmpresa);
                // A null result is logged and not cached, so the next call asks the service again.
                if (motoristas != null)
                {
                    _cache.Adicionar(GerarChaveCache.GetKeyMotoristasTabelaVertical(codigoEmpresa), motoristas);
                }
                else
                    InfraEstrutura.Logger.Info("Não retornou motoristas.");
            }

            return motoristas;
        }

        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            return _servico.CarregarLinhas(codigoEmpresa);
        }

        /// <summary>
        /// Finds a driver in the company's cached table by a badge value. It tries the badge number
        /// first and then falls back to RFID or registration number.
        /// </summary>
        public MotoristaTabVert CarregarMotoristaPorCracha(int codigoEmpresa, string cracha)
        {
            try
            {
                MotoristaTabVert motorista = null;
                // Goes through the cached table, so the first lookup for a company may load and
                // cache the whole table.
                var motoristasCache = CarregarMotoristaTabelaVertical(codigoEmpresa);
                if (motoristasCache != null && motoristasCache.Any())
                {
                    // Compares each stored Cracha, with its leading zeros trimmed, to cracha after
                    // FromHexToDec. For example, if the converted value is "255", a stored Cracha
                    // of "000255" matches. Blank Cracha values are skipped, and the conversion
                    // runs again for each candidate.
                    motorista = motoristasCache.FirstOrDefault(r => !string.IsNullOrWhiteSpace(r.Cracha) && r.Cracha.TrimStart('0') == cracha.FromHexToDec());
                    // Fallback when no badge matches: the raw cracha is compared exactly
                    // (case-sensitive) against Rfid or Matricula. The first row in table order
                    // that matches either field wins.
                    return motorista ?? (motoristasCache.FirstOrDefault(r => (!string.IsNullOrWhiteSpace(r.Rfid) && r.Rfid.Equals(cracha)) || (!string.IsNullOrWhiteSpace(r.Matricula) && r.Matricula.Equals(cracha))));
                }
                // A null or empty table gives null, the same as no match.
                return null;
            }
            catch (Exception ex)
            {
                // Any exception during the lookup is logged and turned into null, so callers
                // cannot tell a failure from a missing driver.
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarOperacoes(queryOptions);
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarTiposVeiculos(queryOptions);
        }

        public IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            return _servico.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
        }

        /// <summary>
        /// <para>Data: 20/10/2018</para>
        /// <para>Metodo que carrega os rastreamentos históricos por parâmetro Odata (sem nenhum filtro)</para>
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricosOData(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarRastreamentosHistoricosOData(queryOptions);
        }

        #region Passagens

        /// <summary>
        /// Pass-through. The regraOrigem and codigoEmpresa pair is handed over unchanged and
        /// nothing is cached.
        /// </summary>
        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            return _servico.CarregarJustificativas(regraOrigem, codigoEmpresa);
        }

        /// <summary>
        /// <para>Data: 16/11/2018</para>
        /// <para>Método que carrega os dados do tipo de veículo de determinado veículo</para>
        /// </summary>
        /// <param name="codigoTipoVeiculo"></param>
        /// <returns></returns>
        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            return _servico.CarregarTiposVeiculosPorCodigo(codigoTipoVeiculo);
        }

        public IEnumerable<Forma> ConsultarFormasComCoordenadas(ODataQueryOptions queryOptions)
        {
            return _servico.ConsultarFormasComCoordenadas(queryOptions);
        }

        public IEnumerable<Referencia> ConsultaReferencia(ODataQueryOptions queryOptions)
        {
            return _servico.ConsultaReferencia(queryOptions);
        }

        /// <summary>
        /// <para>Data: 18/11/2018</para>
        /// <para>Método que retorna as passagens de determinado veículo num determinado período</para>
        /// </summary>
        /// <param name="consultaPassagem"></param>
        /// <returns></returns>
        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            // Pass-through. The ConsultaPassagem object carries the whole query and is forwarded
            // as is.
            return _servico.CarregarPassagens(consultaPassagem);
        }

        /// <summary>
        /// <para>Data: 18/11/2018</para>
        /// <para>Método que retorna os detalhes das passagens</para>
        /// </summary>
        /// <param name="codigoVeiculo"></param>
        /// <param name="dataInicio"></param>
        /// <param name="dataFim"></param>
        /// <returns></returns>
        public DetalhesPassagem CarregarDetalhesPassagem(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarDetalhesPassagem(codigoVeiculo, dataInicio, dataFim);
        }

        /// <summary>
        /// <para>Data: 25/11/2018</para>
        /// <para>Método que retorna as permissões de controle de passagem de determinado tipo de usuário</para>
        /// </summary>
        /// <param name="codigoTipoUsuario"></param>
        /// <returns></returns>
        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            return _servico.CarregarPermissoesControlePassagemTipoUsuario(codigoTipoUsuario);
        }
        #endregion

        /// <summary>
        /// <para>Data: 05/10/2018</para>
        /// <para>Método que carrega os rastreamentos históricos com parâmetros específicos</para>
        /// </summary>
        /// <param name="codigoVeiculo"></param>
        /// <param name="dataInicio"></param>
        /// <param name="dataFim"></param>
        /// <returns></returns>
        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(int codigoVeiculo, DateTime? dataInicio, DateTime? dataFim, int? timezoneInicial, int? timezoneFinal)
        {
            // Both dates and both timezone offsets are optional and forwarded as received,
            // including nulls. How a missing bound is treated is up to the wrapped service.
            return _servico.CarregarRastreamentosHistoricos(codigoVeiculo, dataInicio, dataFim, timezoneInicial, timezoneFinal);
        }

        /// <summary>
        /// <para>Data: 25/06/2019</para>
        /// <para>Método que carrega todas as linha de determinado veículo sem considerar os Pontos e não trazer os relacionamentos</para>
        /// </summary>
        public IEnumerable<LinhaDE> CarregarLinhaVeiculo(string codigos)
        {
            // codigos is a single string forwarded unparsed, so its format is whatever the wrapped
            // service expects.
            return _servico.CarregarLinhaVeiculo(codigos);
        }

        /// <summary>
        /// <para>Data: 29/10/2015</para>
        /// <para>Método que carrega o Estatísticos avls sessões, trazendo as informações do cracha do motorista e a ultima data de integração da sessão</para>
        /// </summary>
        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal()
        {
            // Read-through cache for the real-time driver session statistics. It has one
            // parameterless key, so every caller shares the same snapshot until the cache drops
            // it.
            var veiculos = _cache.Carregar<IEnumerable<EstatisticosAvlsSessoes>>(GerarChaveCache.GetKeyMotoristasTempoReal());
            if (veiculos == null)
            {
                veiculos = _servico.CarregarMotoristasVeiculosTempoReal();
                // As with the company driver table, a null result is logged and not cached, so the
                // service is asked again on the next call.
                if (veiculos != null)
                    _cache.Adicionar(GerarChaveCache.GetKeyMotoristasTempoReal(), veiculos);
                else
                    InfraEstrutura.Logger.Info("Não retornou motoristas.");
            }

            return veiculos;
        }
        #endregion
            #region Repassados ao serviço

        /// <summary>
        /// Forwarded straight to the wrapped service, like everything in this region. First and
        /// skip pass through untouched for the service to page with.
        /// </summary>
        public IEnumerable<int> CarregarVeiculosCodigosAlarmes(int codigoVeiculo, int codigoOperacao, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            return _servico.CarregarVeiculosCodigosAlarmes(codigoVeiculo, codigoOperacao, alarmesSelecionados, status, dataHora, maiorQue, first, skip);
        }

        /// <summary>
        /// Pass-through with no caching, so each call reaches the wrapped service.
        /// </summary>
        public IEnumerable<StatusAtualizacao> CarregarStatusVeiculos()
        {
            return _servico.CarregarStatusVeiculos();
        }

        /// <summary>
        /// The odometer comes back as a string exactly as the wrapped service returns it. No
        /// parsing happens here.
        /// </summary>
        public string BuscarHodometroVeiculo(int codigoVeiculo)
        {
            return _servico.BuscarHodometroVeiculo(codigoVeiculo);
        }

        /// <summary>
        /// Forwards the call and leaves the cache alone, so cached driver lists and real-time
        /// statistics are not refreshed by it.
        /// </summary>
        public void ApagarSessoesMotoristasEventos(string codigos)
        {
            _servico.ApagarSessoesMotoristasEventos(codigos);
        }

        /// <summary>
        /// Pass-through. Unlike CarregarMotoristasVeiculosTempoReal, these session statistics are
        /// not cached.
        /// </summary>
        public IEnumerable<MotoristaEvento> CarregarEstatisticosSessoesMotoristasEventos()
        {
            return _servico.CarregarEstatisticosSessoesMotoristasEventos();
        }

        public IEnumerable<LinhaTabelaAtualInfo> CarregarLinhasOperacoesTempoRealSinoticoVeiculos()
        {
            return _servico.CarregarLinhasOperacoesTempoRealSinoticoVeiculos();
        }

        /// <summary>
        /// The vehicle code list is forwarded unchanged. Empty or null lists are handled, if at
        /// all, by the wrapped service.
        /// </summary>
        public IEnumerable<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            return _servico.CarregarManutencaoVeiculo(codigosVeiculos);
        }

        #endregion
    }
}
