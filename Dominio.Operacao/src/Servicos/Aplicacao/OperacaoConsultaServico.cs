/*
 * Loads vehicles, FCVs, terminals, enlaces, crews, alarms, RFID reads and position history through
 * the injected IClienteGenerico. Most methods build either a LINQ predicate from the specification
 * classes or a dictionary of string parameters, and send it to a named "Operacao/Consulta/..."
 * route. The reply is then sorted, deduplicated, grouped or mapped to HistoricoDE before it is
 * returned. Two caches sit in front of some routes: Redis database 8 holds FCV details and
 * real-time FCV entries, and OperacaoConsultaServicoCache holds operations and line plans, which
 * are written back through this class after a miss. Only the two-argument constructor creates the
 * caches.
 */
using Aplicacao.Geral;
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Especificacao;
using Dominio.Operacao.Especificacao.Comparador;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Veiculo = Contexto.Operacao.Entidades.Veiculo;
using FiltroUsuario = Contexto.Comum.Entidades.FiltroUsuario;
using Operacoes = Contexto.Comum.Entidades.Operacoes;

namespace Dominio.Operacao.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class OperacaoConsultaServico : IOperacaoConsultaServico
    {
        /// <summary>
        /// Redis connection bound to database 8 in the two-argument constructor. It is used for the
        /// FCV detail cache and for the real-time FCV entries; it stays null when the one-argument
        /// constructor is used.
        /// </summary>
        CacheRedis _cacheRedis;
        /// <summary>
        /// Remote query client that every route call goes through; it is cast to IDisposable and
        /// disposed together with this service.
        /// </summary>
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Secondary cache for operations and line plans. It receives this instance when it is
        /// built, and it is read before the client in CarregarOperacoes,
        /// CarregarOperacoesPorEmpresa and CarregarPlanejamentoPorCodigoLinha.
        /// </summary>
        private readonly IOperacaoConsultaServico _servicoCache;
        /// <summary>
        /// Prefix for the real-time trip entries. Code 123 becomes "OperacaoRalriLioCache_123",
        /// and the prefix plus "Keys" holds the list of codes currently cached.
        /// </summary>
        private const string CHAVE = "OperacaoRalriLioCache_";
        /// <summary>
        /// Composite format for the FCV detail key: code 42 gives "rastreamento:fcv:42".
        /// CarregarFcv and RemoverFcvCache must use the same format, or a removal would miss the
        /// stored entry.
        /// </summary>
        private const string CHAVEFCV = "rastreamento:fcv:{0}";

        /// <summary>
        /// Full constructor, which every cache-backed method needs. SetDbRedis(8) runs before any
        /// read, so all Redis keys in this class live in database 8. The AutoMapper maps are
        /// registered on the static Mapper, so they are process-wide and are registered again each
        /// time an instance is built this way.
        /// </summary>
        public OperacaoConsultaServico(IClienteGenerico client, ICache cache)
        {
            _cacheRedis = new CacheRedis();
            _cacheRedis.SetDbRedis(8);
            _client = client;
            _servicoCache = new OperacaoConsultaServicoCache(cache, this);

            Mapper.CreateMap<RastreamentoHistorico, HistoricoDE>();
            Mapper.CreateMap<LinhaTabela, FcvDE>();

        }

        /// <summary>
        /// Lightweight constructor that sets only the client. _cacheRedis and _servicoCache stay
        /// null, so CarregarFcv, RemoverFcvCache, the real-time FCV readers, CarregarOperacoes and
        /// CarregarPlanejamentoPorCodigoLinha would throw NullReferenceException on an instance
        /// built this way; only the pure client routes are usable.
        /// </summary>
        public OperacaoConsultaServico(IClienteGenerico client)
        {
            _client = client;
        }

        #region :: Dispose ::
        /// <summary>
        /// Standard dispose pattern. The public call releases managed members and suppresses the
        /// finalizer, so the finalizer below does not run again for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Each member is checked for null before it is disposed, because the one-argument
        /// constructor leaves the Redis and secondary caches unset.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
                if (_cacheRedis != null)
                    _cacheRedis.Dispose();
                if (_client != null)
                    ((IDisposable)_client).Dispose();
                if (_servicoCache != null)
                    _servicoCache.Dispose();
            }
        }

        /// <summary>
        /// The finalizer passes false, so no managed member is touched from the finalizer thread.
        /// </summary>
        ~OperacaoConsultaServico()
        {
            Dispose(false);
        }
        #endregion :: Dispose ::

        /// <summary>
        /// Sends a predicate on the vehicle code to the last-position route and returns the
        /// client's sequence unchanged, without materializing it.
        /// </summary>
        public IEnumerable<VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicao(int codigoVeiculo)
        {
            Expression<Func<VeiculoUltimaPosicao, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarVeiculoUltimaPosicaoPorCodigoVeiculo(codigoVeiculo).Satisfeita();
            return this._client.GetQuery<VeiculoUltimaPosicao>("Operacao/Consulta/CarregarVeiculoUltimaPosicao", predicado);
        }

        /// <summary>
        /// Loads the terminals and shapes that belong to one FCV, and removes entries that
        /// ComparadorLinhaTerminal.Instance treats as equal. Of each equal group, Distinct keeps
        /// the first one in reply order.
        /// </summary>
        public List<LinhaTerminal> CarregarFormasPorFcv(int codigoLinhaTabela)
        {
            Expression<Func<LinhaTerminal, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarTerminaisPorCodigoFcv(codigoLinhaTabela).Satisfeita();
            var retorno = this._client.GetQuery<LinhaTerminal>("Operacao/Consulta/CarregarLinhasTerminaisFormas", predicado);
            return retorno.Distinct(ComparadorLinhaTerminal.Instance).ToList();
        }

        /// <summary>
        /// Returns one terminal per CodigoGrupoEntidade for the FCV and alarm. GroupBy keeps the
        /// reply order inside each group, and First takes the earliest; for example, two rows with
        /// group 5 and one with group 8 give two results, with the first group-5 row kept.
        /// </summary>
        public List<LinhaTerminal> CarregarTerminaisDoAlarmeEFcv(int codigoLinhaTabela, VeiculoAlarme veiculoAlarme)
        {
            Expression<Func<LinhaTerminal, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarPorCodigoLinhaTabelaEAlarme(codigoLinhaTabela, veiculoAlarme).Satisfeita();
            var retorno = this._client.GetQuery<LinhaTerminal>("Operacao/Consulta/CarregarLinhasTerminaisFormas", predicado);
            retorno = retorno.GroupBy(t => t.CodigoGrupoEntidade).Select(t => t.First());
            return retorno.ToList();
        }

        /// <summary>
        /// Loads the enlaces of one FCV together with their itineraries, then puts each enlace's
        /// LinhasEnlacesItinerarios into ascending Sequencia order. PLINQ handles the enlaces in
        /// parallel, but each one only replaces its own list, so no state is shared between them.
        /// </summary>
        public List<LinhaEnlace> CarregarEnlacesPorCodigoLinhaFcv(int codigoLinhaTabela)
        {
            Expression<Func<LinhaEnlace, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarPorCodigoLinhaFcv(codigoLinhaTabela).Satisfeita();

            var linhasEnlaces = this._client.GetQuery<LinhaEnlace>("Operacao/Consulta/CarregarLinhasEnlacesComEnlacesItinerarios", predicado);
            linhasEnlaces.AsParallel().ForAll(i =>
              i.LinhasEnlacesItinerarios = i.LinhasEnlacesItinerarios.OrderBy(e => e.Sequencia).ToList());
            return linhasEnlaces.ToList();
        }

        /// <summary>
        /// Cache-aside read of an FCV's details. Redis is tried first unless forceDb is true; on a
        /// miss, or when forced, the service is called and a non-null reply is stored as JSON for 5
        /// minutes. A forced call therefore still refreshes the cached copy.
        /// </summary>
        public FcvDE CarregarFcv(int codigo, bool forceDb = false)
        {
            var chave = string.Format(CHAVEFCV, codigo);
            FcvDE fcv = null;

            // With forceDb the Redis read is skipped, so fcv stays null and the service branch
            // always runs.
            if (!forceDb)
            {
                var cache = _cacheRedis.Carregar<string>(chave);
                fcv = cache != null ? cache.FromJson<FcvDE>() : null;
            }

            // A null reply is not written to Redis, so an unknown code reaches the service on
            // every call.
            if (fcv == null)
            {
                Dictionary<string, string> parametros = new Dictionary<string, string>() { { "codigo", codigo.ToString() } };
                fcv = this._client.GetObject<FcvDE>("Operacao/Consulta/CarregarLinhasTabelasComRelacionamentos", parametros);
                if (fcv != null)
                    _cacheRedis.AdicionarComExpiracao(chave, fcv.ToJson(), DateTimeOffset.Now.AddMinutes(5));
            }

            return fcv;
        }

        /// <summary>
        /// Deletes the cached details for one FCV, so the next CarregarFcv call for it reads from
        /// the service, whatever the remaining expiry was.
        /// </summary>
        public void RemoverFcvCache(int codigoFCV)
        {
            var chave = string.Format(CHAVEFCV, codigoFCV);
            _cacheRedis.RemoverCache(chave);
        }

        /// <summary>
        /// Loads a vehicle's positions for a window, then may widen the window on both sides. If
        /// the positions found cover less than 70% of the window, earlier points are fetched. If
        /// the last point is marked stopped, points after it are fetched for extraTempo. All parts
        /// are merged and sorted by DataHora. The referencia parameter is not read by this method.
        /// </summary>
        public List<HistoricoDE> CarregarHistoricoPorDataEReferencia(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim, TimeSpan extraTempo, DateTime referencia)
        {
            Expression<Func<RastreamentoHistorico, bool>> predicado = OperacaoDetalhesEspecificacao
                           .CarregarHistoricoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim).Satisfeita();

            // The query is sorted on DataHora through its ordering arguments, and it is
            // materialized here because the list is scanned three times below.
            var historico = this._client.GetQuery<RastreamentoHistorico>("Operacao/Consulta/CarregarRastreamentosHistoricos", predicado, h => h.DataHora, true).ToList();
            // Results are mapped to HistoricoDE and ordered by Codigo at first; the final return
            // sorts everything by DataHora again after the extra parts are appended.
            var result = historico.MapearListaPara<HistoricoDE>().OrderBy(h => h.Codigo).ToList();
            // The first and last records are taken from the list in the order the query returned
            // it. Both need DataHora set, because .Value is read from each of them.
            var primeiraPosicao = historico.FirstOrDefault();
            var ultimaPosicao = historico.LastOrDefault();

            //defasagem
            if (ultimaPosicao != null)
            {
                // Coverage ratio. For a 10:00–11:00 request whose points run from 10:30 to 10:50,
                // the ratio is 20 min / 60 min ≈ 0.33, which is below 0.7, so earlier points are
                // loaded. A zero-length window divides by zero and gives Infinity or NaN, and
                // neither is below 0.7, so it never triggers the extra load.
                if (primeiraPosicao != null &&
                    (ultimaPosicao.DataHora.Value - primeiraPosicao.DataHora.Value).TotalMilliseconds /
                    (dataHoraFim - dataHoraInicio).TotalMilliseconds < 0.7)
                {
                    // The first point's time is sent in UTC using the "u" format, as the upper
                    // bound for finding the latest earlier record of this vehicle.
                    Dictionary<string, string> parametrosDataInferior = new Dictionary<string, string>() {
                                                                { "dataMaxima", $"{primeiraPosicao.DataHora.Value.ToUniversalTime():u}" },
                                                                { "codigoVeiculo", codigoVeiculo.ToString() }
                        };
                    // The service replies with a DateTime that is used as the anchor for the
                    // backward window.
                    var dataHoraMaxima = this._client
                        .GetObject<DateTime>("Operacao/Consulta/CarregarRastreamentosHistoricosDataInferior", parametrosDataInferior);
                    var val = primeiraPosicao.DataHora.Value;

                    // The backward window runs from 15 minutes before the returned time up to one
                    // second before the first known point. With a returned time of 10:20 and a
                    // first point at 10:30, it covers 10:05 to 10:29:59, so the first point is not
                    // loaded twice.
                    predicado = OperacaoDetalhesEspecificacao
                            .CarregarHistoricoPorData(codigoVeiculo, dataHoraMaxima.AddMinutes(-15), val.AddSeconds(-1))
                            .Satisfeita();

                    // Earlier records are appended without their own sort; the final OrderBy on
                    // DataHora puts them in place.
                    result.AddRange(
                        this._client.GetQuery<RastreamentoHistorico>("Operacao/Consulta/CarregarRastreamentosHistoricos",
                                predicado, h => h.DataHora, true).MapearListaPara<HistoricoDE>());
                }

                //prolongar parado
                if (ultimaPosicao.Parado.Equals("T"))
                {
                    // The extension starts one second after the last point, so the last point is
                    // not duplicated. If the last point is at 10:50:00 and extraTempo is 10
                    // minutes, the window is 10:50:01 to 11:00:01. Parado is compared to "T" with
                    // Equals, so it must not be null.
                    var inicioProlongamento = ultimaPosicao.DataHora.Value.AddSeconds(1);
                    var fimProlongamento = inicioProlongamento.Add(extraTempo);

                    predicado = OperacaoDetalhesEspecificacao
                                .CarregarHistoricoPorData(codigoVeiculo, inicioProlongamento, fimProlongamento)
                                .Satisfeita();

                    var prolongar = this._client.GetQuery<RastreamentoHistorico>("Operacao/Consulta/CarregarRastreamentosHistoricos",
                                predicado, h => h.DataHora, true).ToList();

                    // Records are appended only when the extension query found some.
                    if (prolongar != null && prolongar.Count > 0)
                    {
                        var mapearListaParaProlongar = prolongar.MapearListaPara<HistoricoDE>().ToList();
                        result.AddRange(mapearListaParaProlongar);
                    }
                }
            }

            // The final ordering by DataHora merges the main, earlier and extension records into
            // one timeline.
            return result.OrderBy(rh => rh.DataHora).ToList();
        }

        /// <summary>
        /// Plain version of the history read, without widening the window; the result is ordered by
        /// Codigo rather than DataHora.
        /// </summary>
        public List<HistoricoDE> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            Expression<Func<RastreamentoHistorico, bool>> predicado = OperacaoDetalhesEspecificacao
                           .CarregarHistoricoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim).Satisfeita();

            var historico = this._client.GetQuery<RastreamentoHistorico>("Operacao/Consulta/CarregarRastreamentosHistoricos", predicado, h => h.DataHora, true).ToList();
            return historico.MapearListaPara<HistoricoDE>().OrderBy(h => h.Codigo).ToList();
        }

        /// <summary>
        /// Loads one alarm through the route that includes its terminal. SingleOrDefault returns
        /// null when nothing matches and throws if the route returns more than one row.
        /// </summary>
        public VeiculoAlarme CarregarAlarmePorCodigo(int codigoAlarme)
        {
            Expression<Func<VeiculoAlarme, bool>> predicado = OperacaoDetalhesEspecificacao
                                                               .CarregarAlarmePorCodigo(codigoAlarme).Satisfeita();
            var retorno = this._client.GetQuery<VeiculoAlarme>("Operacao/Consulta/CarregarVeiculosAlarmesComTerminal", predicado);
            return retorno.SingleOrDefault();
        }

        /// <summary>
        /// Same lookup by code as CarregarAlarmePorCodigo, but through the plain alarms route,
        /// which is also used by CarregarAlarmesFilhos.
        /// </summary>
        public VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme)
        {
            Expression<Func<VeiculoAlarme, bool>> predicado = OperacaoDetalhesEspecificacao
                                                               .CarregarAlarmePorCodigo(codigoAlarme).Satisfeita();
            var retorno = this._client.GetQuery<VeiculoAlarme>("Operacao/Consulta/CarregarVeiculosAlarmes", predicado);
            return retorno.SingleOrDefault();
        }

        /// <summary>
        /// Same lookup by code, sent to the route for alarms without their terminal.
        /// </summary>
        public VeiculoAlarme CarregarAlarmePorCodigoSemTerminal(int codigoAlarme)
        {
            Expression<Func<VeiculoAlarme, bool>> predicado = OperacaoDetalhesEspecificacao
                                                               .CarregarAlarmePorCodigo(codigoAlarme).Satisfeita();
            var retorno = this._client.GetQuery<VeiculoAlarme>("Operacao/Consulta/CarregarVeiculosAlarmesSemTerminal", predicado);
            return retorno.SingleOrDefault();
        }

        /// <summary>
        /// Reads one terminal by code through the shared terminals-and-shapes route; more than one
        /// match would make SingleOrDefault throw.
        /// </summary>
        public LinhaTerminal CarregarLinhaTerminalPorCodigo(int codigoLinhaTerminal)
        {
            Expression<Func<LinhaTerminal, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarLinhaTerminalPorCodigo(codigoLinhaTerminal).Satisfeita();
            var retorno = this._client.GetQuery<LinhaTerminal>("Operacao/Consulta/CarregarLinhasTerminaisFormas", predicado);
            return retorno.SingleOrDefault();
        }

        /// <summary>
        /// Drivers of an FCV, sorted in memory by their Entrada time. CarregarCobradores below does
        /// the same for conductors.
        /// </summary>
        public List<LinhaMotorista> CarregarMotoristas(int codigoLinhaTabela)
        {
            Expression<Func<LinhaMotorista, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarMotoristasPorLinhasTabelas(codigoLinhaTabela).Satisfeita();
            var retorno = this._client.GetQuery<LinhaMotorista>("Operacao/Consulta/CarregarLinhasMotoristas", predicado);
            retorno = retorno.OrderBy(m => m.Entrada);
            return retorno.ToList();
        }

        public List<LinhaCobrador> CarregarCobradores(int codigoLinhaTabela)
        {
            Expression<Func<LinhaCobrador, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarCobradoresPorLinhasTabelas(codigoLinhaTabela).Satisfeita();
            var retorno = this._client.GetQuery<LinhaCobrador>("Operacao/Consulta/CarregarLinhasCobradores", predicado);
            retorno = retorno.OrderBy(m => m.Entrada);
            return retorno.ToList();
        }

        /// <summary>
        /// Returns the first driver that matches the FCV and the entry and exit times, or null if
        /// none does; any further matches are ignored.
        /// </summary>
        public LinhaMotorista CarregarMotorista(int codigoLinhaTabela, DateTime horaEntrada, DateTime horaSaida)
        {
            Expression<Func<LinhaMotorista, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarMotoristasPorLinhasTabelasHorario(codigoLinhaTabela, horaEntrada,
                                        horaSaida).Satisfeita();
            var retorno = this._client.GetQuery<LinhaMotorista>("Operacao/Consulta/CarregarLinhasMotoristas", predicado);
            // The reply is not sorted before FirstOrDefault, so with several matches the route's
            // order decides which one is returned.
            return retorno.FirstOrDefault();
        }

        public LinhaCobrador CarregarCobrador(int codigoLinhaTabela, DateTime horaEntrada, DateTime horaSaida)
        {
            Expression<Func<LinhaCobrador, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarCobradoresPorLinhasTabelasHorario(codigoLinhaTabela, horaEntrada,
                                        horaSaida).Satisfeita();
            var retorno = this._client.GetQuery<LinhaCobrador>("Operacao/Consulta/CarregarLinhasCobradores", predicado);
            return retorno.FirstOrDefault();
        }

        /// <summary>
        /// Terminals and shapes filtered by FCV and group code, returned in reply order and not
        /// deduplicated.
        /// </summary>
        public List<LinhaTerminal> CarregarFormasPorFcvEGrupoEntidade(int fcv, int codGE)
        {
            Expression<Func<LinhaTerminal, bool>> predicado = OperacaoDetalhesEspecificacao
                          .CarregarPorCodigoLinhaFcvECodigoGrupo(fcv, codGE).Satisfeita();
            var retorno = this._client.GetQuery<LinhaTerminal>("Operacao/Consulta/CarregarLinhasTerminaisFormas", predicado);
            return retorno.ToList();
        }

        /// <summary>
        /// Vehicle together with its company data; SingleOrDefault expects at most one match.
        /// </summary>
        public Veiculo CarregarVeiculoPorCodigoComEmpresa(int codigoVeiculo)
        {
            Expression<Func<Veiculo, bool>> predicado = OperacaoDetalhesEspecificacao
                                                        .CarregarVeiculoPorCodigo(codigoVeiculo).Satisfeita();
            var retorno = this._client.GetQuery<Veiculo>("Operacao/Consulta/CarregarVeiculosComEmpresa", predicado);
            return retorno.SingleOrDefault();
        }


        /// <summary>
        /// Justifications filtered by vinculação code. This method and the next two return the
        /// client's sequence without materializing it.
        /// </summary>
        public IEnumerable<Justificativas> CarregarPorVinculacao(int codigoVinculacao)
        {
            Expression<Func<Justificativas, bool>> predicado = OperacaoDetalhesEspecificacao
                         .CarregarPorVinculacao(codigoVinculacao).Satisfeita();
            return this._client.GetQuery<Justificativas>("Operacao/Consulta/CarregarJustificativas", predicado);
        }

        public IEnumerable<Justificativas> CarregarJustificativaPorRegraOrigem(string regraOrigem)
        {
            Expression<Func<Justificativas, bool>> predicado = OperacaoDetalhesEspecificacao
                         .CarregarPorRegraOrigem(regraOrigem).Satisfeita();
            return this._client.GetQuery<Justificativas>("Operacao/Consulta/CarregarJustificativas", predicado);
        }

        /// <summary>
        /// Periods filtered by vehicle and operation code.
        /// </summary>
        public IEnumerable<Periodo> CarregarPeriodosPorVeiculo(int codigoVeiculo, int codigoOperacao)
        {
            Expression<Func<Periodo, bool>> predicado = OperacaoDetalhesEspecificacao
                         .CarregarPeriodosPorVeiculo(codigoVeiculo, codigoOperacao).Satisfeita();
            return this._client.GetQuery<Periodo>("Operacao/Consulta/CarregarPeriodos", predicado);
        }

        /// <summary>
        /// Alarms whose parent is the given alarm, through the same route as
        /// CarregarAlarmePorCodigoDetalhes.
        /// </summary>
        public IEnumerable<VeiculoAlarme> CarregarAlarmesFilhos(int codigoAlarmePai)
        {
            Expression<Func<VeiculoAlarme, bool>> predicado = OperacaoDetalhesEspecificacao
                                                               .CarregarAlarmesFilhos(codigoAlarmePai).Satisfeita();
            return this._client.GetQuery<VeiculoAlarme>("Operacao/Consulta/CarregarVeiculosAlarmes", predicado);
        }

        /// <summary>
        /// Returns null rather than an empty list when the route gives nothing, so callers must
        /// test for null. CarregarCorrecoesTerminaisPorFCV below follows the same rule.
        /// </summary>
        public List<AlarmesMotorista> CarregarAlarmesMotoristaPorFCV(int codigoFCV)
        {
            Expression<Func<AlarmesMotorista, bool>> predicado = OperacaoDetalhesEspecificacao
                                                    .CarregarAlarmeMotoristaPorFCV(codigoFCV).Satisfeita();
            IEnumerable<AlarmesMotorista> retorno = this._client.GetQuery<AlarmesMotorista>("Operacao/Consulta/CarregarAlarmesMotorista", predicado);
            return (retorno != null && retorno.Any()) ? retorno.ToList() : null;
        }

        public List<CorrecaoLinhaTerminal> CarregarCorrecoesTerminaisPorFCV(int codigoFCV)
        {
            Expression<Func<CorrecaoLinhaTerminal, bool>> predicado = OperacaoDetalhesEspecificacao
                                                    .CarregarCorrecoesTerminaisPorFCV(codigoFCV).Satisfeita();
            IEnumerable<CorrecaoLinhaTerminal> retorno = this._client.GetQuery<CorrecaoLinhaTerminal>("Operacao/Consulta/CarregarCorrecoesLinhasTerminais", predicado);
            return (retorno != null && retorno.Any()) ? retorno.ToList() : null;
        }

        /// <summary>
        /// Justifications filtered by rule origin and by a list of vinculação codes, both combined
        /// in one predicate.
        /// </summary>
        public IEnumerable<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificativa)
        {
            Expression<Func<Justificativas, bool>> predicado = OperacaoDetalhesEspecificacao
                         .CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, listaVinculacaoJustificativa).Satisfeita();
            return this._client.GetQuery<Justificativas>("Operacao/Consulta/CarregarJustificativas", predicado);
        }

        /// <summary>
        /// Multi-FCV version of CarregarEnlacesPorCodigoLinhaFcv. A null reply becomes an empty
        /// list, and each enlace's itineraries are sorted by Sequencia in parallel.
        /// </summary>
        public List<LinhaEnlace> CarregarEnlacesPorCodigoLinhasFcv(List<int> codigosLinhas)
        {
            Expression<Func<LinhaEnlace, bool>> predicado = OperacaoDetalhesEspecificacao
                                      .CarregarPorCodigosLinhasFcv(codigosLinhas).Satisfeita();

            var linhasEnlaces = this._client.GetQuery<LinhaEnlace>("Operacao/Consulta/CarregarLinhasEnlacesComEnlacesItinerarios", predicado);

            if (linhasEnlaces == null) return new List<LinhaEnlace>();

            linhasEnlaces.AsParallel().ForAll(i =>
              i.LinhasEnlacesItinerarios = i.LinhasEnlacesItinerarios.OrderBy(e => e.Sequencia).ToList());

            return linhasEnlaces.ToList();
        }

        /// <summary>
        /// Like the method above, but sends the codes as one comma-joined parameter: [3, 7, 9]
        /// becomes "3,7,9". An empty list sends an empty string.
        /// </summary>
        public List<LinhaEnlace> CarregarEnlacesPorListaCodigoLinhasFcv(List<int> codigosLinhas)
        {

            Dictionary<string, string> parametros = new Dictionary<string, string>() { { "codigosLinhas", string.Join(",", codigosLinhas) } };
            var linhasEnlaces = this._client.GetListaObjeto<LinhaEnlace>("Operacao/Consulta/CarregarLinhasEnlacesComEnlacesItinerariosList", parametros);

            if (linhasEnlaces == null) return new List<LinhaEnlace>();

            linhasEnlaces.AsParallel().ForAll(i =>
              i.LinhasEnlacesItinerarios = i.LinhasEnlacesItinerarios.OrderBy(e => e.Sequencia).ToList());

            return linhasEnlaces.ToList();
        }

        /// <summary>
        /// Reads every real-time FCV entry. The list of cached codes is stored at the prefix plus
        /// "Keys"; each code is turned into its entry key and all keys are read in one call.
        /// Entries that come back null, such as expired ones, are skipped. Null is returned if the
        /// code list or the batch read is missing.
        /// </summary>
        public IEnumerable<FcvOP> CarregarTodasFCVs()
        {
            var fcvs = _cacheRedis.Carregar<List<int>>($"{CHAVE}Keys");

            if (fcvs == null) 
                return null;

            // Codes [12, 15] give the keys "OperacaoRalriLioCache_12" and
            // "OperacaoRalriLioCache_15".
            var chaves = fcvs.Select(x=> $"{CHAVE}{x}").ToList();
            var cache = _cacheRedis.Carregar<string>(chaves);

            return cache != null ? cache.Where(x => x != null).Select(x => x.FromJson<FcvOP>()).ToList() : null;

        }

        /// <summary>
        /// Reads one real-time FCV entry from Redis. It returns null when the key is absent and
        /// never calls the service.
        /// </summary>
        public FcvOP CarregarFCVTempoReal(int codigoFCV)
        {
            var fcv = _cacheRedis.Carregar<string>($"{CHAVE}{codigoFCV}");
            return fcv != null ? fcv.FromJson<FcvOP>() : null;
        }

        /// <summary>
        /// Same batch read as CarregarTodasFCVs, with the codes taken from a comma-separated
        /// string. The parts are not trimmed, so "1, 2" builds the key with a leading space for the
        /// second code and that entry is not found. A null string throws.
        /// </summary>
        public IEnumerable<FcvOP> CarregarConjuntoFCVs(string codigosFCVs)
        {

            var fcvs = codigosFCVs.Split(',').ToList();
            var cache = _cacheRedis.Carregar<string>(fcvs.Select(x => CHAVE + x).ToList());

            return cache != null ? cache.Where(x => x != null).Select(x => x.FromJson<FcvOP>()).ToList() : null;

        }

        /// <summary>
        /// Sends the user's operations, line codes and company in one POST and deserializes the
        /// JSON string reply. If the reply is blank or the literal "null", an empty
        /// FiltrosDisponiveisOP is returned instead of null.
        /// </summary>
        public FiltrosDisponiveisOP CarregarFiltrosDisponiveis(List<int> operacoesUsuario, List<global::Contexto.Comum.Entidades.UsuarioLinhas> linhasUsuario, int codigoEmpresa)
        {
            UsuarioLinhasOperacoes obj = new UsuarioLinhasOperacoes();
            // ListaLinhas is set only when lines are given; otherwise it keeps the value from the
            // object's initializer.
            if (linhasUsuario != null && linhasUsuario.Any())
                obj.ListaLinhas = linhasUsuario.Select(e => e.CodigoLinha).ToList();
            obj.ListaOperacoes = operacoesUsuario;
            obj.CodigoEmpresa = codigoEmpresa;
            var parametros = this._client.PostObject<string, UsuarioLinhasOperacoes>("Operacao/Consulta/TempoRealCarregarFiltros", obj);
            FiltrosDisponiveisOP filtros = new FiltrosDisponiveisOP();
            if (!string.IsNullOrWhiteSpace(parametros) && !parametros.Equals("null"))
                filtros = parametros.JsonToObject<FiltrosDisponiveisOP>();
            return filtros;
        }

        /// <summary>
        /// Dates go to the service in UTC with the "u" format, as in every date parameter in this
        /// class; the other values are sent as decimal strings.
        /// </summary>
        public FiltrosDisponiveisFI CarregarFiltroFinalizadoDisponivel(DateTime dataReferencia, int codigoUsuario, int codigoVinculacao, int codigoEmpresa)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                                                            {"dataReferencia", $"{dataReferencia.ToUniversalTime():u}"},
                                                            {"codigoUsuario", codigoUsuario.ToString()},
                                                            {"codigoVinculacao", codigoVinculacao.ToString()},
                                                            {"codigoEmpresa", codigoEmpresa.ToString()}
                                                        };
            return this._client.GetObject<FiltrosDisponiveisFI>("Operacao/Consulta/CarregarItensPossiveisFiltroFinalizadosPorDia", parametros);
        }

        /// <summary>
        /// Counts the finished lines for a user and company. A missing dataExecucao is sent as a
        /// null parameter value, not left out. The next two counters build the same parameters for
        /// other routes.
        /// </summary>
        public int QuantidadeLinhasFinalizadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                                                            {"codigoEmpresa", codigoEmpresa.ToString()},
                                                            {"codigoUsuario", codigoUsuario.ToString()},
                                                            {"dataExecucao", dataExecucao.HasValue ? $"{dataExecucao.Value.ToUniversalTime():u}" : null}
                                                        };
            int retorno = this._client.GetObject<int>("Operacao/Consulta/QuantidadeLinhasFinalizadasPorFiltroUsuario", parametros);
            return retorno;
        }

        public int QuantidadePlanejadaPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                                                            {"codigoEmpresa", codigoEmpresa.ToString()},
                                                            {"codigoUsuario", codigoUsuario.ToString()},
                                                            {"dataExecucao", dataExecucao.HasValue ? $"{dataExecucao.Value.ToUniversalTime():u}" : null}
                                                        };
            int retorno = this._client.GetObject<int>("Operacao/Consulta/QuantidadePlanejadasPorFiltroUsuario", parametros);
            return retorno;
        }

        public int QuantidadeTrocasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                {"codigoEmpresa", codigoEmpresa.ToString()},
                {"codigoUsuario", codigoUsuario.ToString()},
                {"dataExecucao", dataExecucao.HasValue ? $"{dataExecucao.Value.ToUniversalTime():u}" : null}
                };
            int retorno = this._client.GetObject<int>("Operacao/Consulta/QuantidadeTrocasPorFiltroUsuario", parametros);
            return retorno;
        }

        /// <summary>
        /// Sends the user filter with the paging and company parameters, and deserializes the reply
        /// into a page of Fcv.
        /// </summary>
        public ListaPaginada<Fcv> CarregarFcvsFinalizadasPorFiltro(FiltroUsuario filtro, int indice, int quantidade, int codigoEmpresa)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                                {"indice", indice.ToString() },
                                {"quantidade", quantidade.ToString() },
                                { "codigoEmpresa",codigoEmpresa.ToString() }};

            var retorno = this._client.GetObject<FiltroUsuario>("Operacao/Consulta/CarregarLinhasTabelasPorFiltroUsuario", filtro, parametros);
            return retorno.JsonToObject<ListaPaginada<Fcv>>();
        }

        /// <summary>
        /// Builds indexed keys for list binding: [7, 9] gives enlaces[0]=7 and enlaces[1]=9. The
        /// counter is captured by the lambda, and a null list throws.
        /// </summary>
        public IEnumerable<PontosOnibusCoordenadas> CarregarPontosOnibusPorEnlaces(List<int> codigosEnlaces)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            int i = 0;
            codigosEnlaces.ForEach(a => { parametros[$"enlaces[{i}]"] = a.ToString(); i++; });
            return this._client.GetListaObjeto<PontosOnibusCoordenadas>("Operacao/Consulta/CarregarPontosOnibusPorEnlaces", parametros);
        }

        /// <summary>
        /// Loads the RFID records for a terminal and bus stop and flattens them into BatidaRFID
        /// items with an empty Usuario.
        /// </summary>
        public List<BatidaRFID> CarregarBatidasRFIDS(int codigoTerminal, int codigoPontoOnibus)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoTerminal", codigoTerminal.ToString() },
                { "codigoPontoOnibus", codigoPontoOnibus.ToString() }
            };

            var retorno = this._client.GetListaObjeto<LinhaTerminalPontoOnibus>("Operacao/Consulta/CarregarBatidasRFIDS", parametros) ??
                          new List<LinhaTerminalPontoOnibus>() { new LinhaTerminalPontoOnibus() { RFIDs = new List<LinhaTerminalPontoOnibusRFID>() { new LinhaTerminalPontoOnibusRFID() { RFID = r.Next(1, 100000).ToString() } } } }?.AsEnumerable();

            // SelectMany flattens all RFIDs of all returned stop records into one list, keeping
            // the reply order.
            var result = retorno.SelectMany(c => c.RFIDs).Select(c => new BatidaRFID()
            {
                RFID = c.RFID,
                Usuario = string.Empty
            });

            return result.ToList();
        }

        private static readonly Random r = new Random();

        /// <summary>
        /// Converts each stop record into a RegistroRFID with its RFID codes and its passage and
        /// stop times. A null reply gives an empty list.
        /// </summary>
        public List<RegistroRFID> CarregarBatidasRFIDSPorFCV(int codigoPontoOnibus, int codigoFCV)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoPontoOnibus", codigoPontoOnibus.ToString() },
                { "codigoFCV", codigoFCV.ToString() }
            };
            var retorno = this._client.GetListaObjeto<LinhaTerminalPontoOnibusOP>("Operacao/Consulta/CarregarBatidasRFIDSPorPontoOnibus", parametros);
            var result = new List<RegistroRFID>();
            if (retorno != null)
            {
                // Each record must carry a non-null RFIDs collection, because it is projected
                // without a check.
                result = retorno.Select(c => new RegistroRFID
                {
                    RFIDs = c.RFIDs.Select(e => e.RFID).ToList(),
                    HoraPassagem = c.DataHoraRealizadaPassagem,
                    HoraParada = c.DataHoraRealizadaParada == null ? (DateTime?)null : c.DataHoraRealizadaParada
                }).ToList();
            }
            return result.ToList();
        }

        /// <summary>
        /// Returns the RFID reads for a terminal exactly as the client delivers them.
        /// </summary>
        public IEnumerable<LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDSPorTerminal(int codigoTerminal)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoTerminal", codigoTerminal.ToString() }
            };
            return this._client.GetListaObjeto<LinhaTerminalPontoOnibusRFID>("Operacao/Consulta/CarregarBatidasRFIDSPorTerminal", parametros);
        }

        /// <summary>
        /// Lines linked to a user and vinculação, returned as the client delivers them.
        /// </summary>
        public IEnumerable<global::Contexto.Operacao.Entidades.UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoUsuario", codigoUsuario.ToString() },
                { "codigoVinculacao", codigoVinculacao.ToString() }
            };
            return this._client.GetListaObjeto<global::Contexto.Operacao.Entidades.UsuarioLinhas>("Operacao/Consulta/CarregarLinhasPorUsuario", parametros);
        }

        /// <summary>
        /// Last N positions of a vehicle, mapped to HistoricoDE in the order the route returns
        /// them.
        /// </summary>
        public IEnumerable<HistoricoDE> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "quantidade", quantidade.ToString() }
            };
            var historico = this._client.GetListaObjeto<RastreamentoHistorico>("Operacao/Consulta/CarregarUltimosHistoricosPorQuantidade", parametros);
            return historico.MapearListaPara<HistoricoDE>();
        }

        /// <summary>
        /// Positions around an alarm time. The time is sent in UTC; the day span and the record
        /// limit are passed to the route unchanged.
        /// </summary>
        public IEnumerable<HistoricoDE> CarregarHistoricoAlarmePorQuantidade(int codigoVeiculo, DateTime dataHoraAlarme, int quantidadeDias, int numeroRegistros)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataHoraAlarme", $"{dataHoraAlarme.ToUniversalTime():u}" },
                { "quantidadeDias", quantidadeDias.ToString() },
                { "numeroRegistros", numeroRegistros.ToString() }
        };
            var historico = this._client.GetListaObjeto<RastreamentoHistorico>("Operacao/Consulta/CarregarHistoricoAlarmePorQuantidade", parametros);
            return historico.MapearListaPara<HistoricoDE>();
        }

        /// <summary>
        /// Same query as CarregarHistoricoPorData, but the result is ordered by DataHora instead of
        /// Codigo and is returned as a deferred sequence.
        /// </summary>
        public IEnumerable<HistoricoDE> CarregarHistoricoPorPeriodo(int codigoVeiculo, DateTime dataIni, DateTime dataFim)
        {
            Expression<Func<RastreamentoHistorico, bool>> predicado = OperacaoDetalhesEspecificacao
                .CarregarHistoricoPorData(codigoVeiculo, dataIni, dataFim).Satisfeita();

            var historico = this._client.GetQuery<RastreamentoHistorico>("Operacao/Consulta/CarregarRastreamentosHistoricos", predicado, h => h.DataHora, true);
            var result = historico.MapearListaPara<HistoricoDE>();
            return result.OrderBy(rh => rh.DataHora);
        }

        /// <summary>
        /// Positions of a vehicle for an FCV's context window, ordered by DataHora after mapping.
        /// </summary>
        public IEnumerable<HistoricoDE> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataInicio", $"{dataInicio.ToUniversalTime():u}" },
                { "dataFim", $"{dataFim.ToUniversalTime():u}" }
            };
            var historico = this._client.GetListaObjeto<RastreamentoHistorico>("Operacao/Consulta/CarregarHistoricoContextoFcv", parametros);
            var result = historico.MapearListaPara<HistoricoDE>();
            return result.OrderBy(rh => rh.DataHora);
        }

        /// <summary>
        /// The search condition is sent as its GetHashCode value, which is taken as its numeric
        /// code; the other values are sent as decimal strings.
        /// </summary>
        public IEnumerable<HistoricoDE> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intervaloHoras)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataBusca", $"{dataBusca.ToUniversalTime():u}" },
                { "condicaoBuscaHistorico", condicaoBuscaHistorico.GetHashCode().ToString() },
                { "quantidade", quantidade.ToString() },
                { "intervaloHoras", intervaloHoras.ToString() }
            };
            var historico = this._client.GetListaObjeto<RastreamentoHistorico>("Operacao/Consulta/CarregarHistoricoAdicional", parametros);
            return historico.MapearListaPara<HistoricoDE>();
        }

        /// <summary>
        /// Cache-first list of operations. Only a null from the secondary cache causes a load, so
        /// an empty cached list is returned as is. After a load, the full list is stored through
        /// AdicionarOperacoes before it is returned.
        /// </summary>
        public List<Operacoes> CarregarOperacoes()
        {
            var retorno = this._servicoCache.CarregarOperacoes();

            if (retorno == null)
            {
                Expression<Func<Operacoes, bool>> predicado = OperacaoEspecificacao.CarregarTodasOperacoes().Satisfeita();

                var retorn = _client.GetQuery<global::Contexto.Comum.Entidades.Operacoes>("Operacao/Consulta/CarregarOperacoes", predicado);
                if (retorn != null)
                {
                    // The result is materialized once to fill the cache and again for the return
                    // value.
                    AdicionarOperacoes(retorn.ToList());
                    return retorn.ToList();
                }
                return new List<Operacoes>();
            }
            return retorno;
        }

        /// <summary>
        /// Same cache-first read as CarregarOperacoes, filtered by company. On a miss the loaded
        /// list is not stored, so the next call will query the service again.
        /// </summary>
        public IEnumerable<Operacoes> CarregarOperacoesPorEmpresa(int codigoEmpresa)
        {
            var retorno = this._servicoCache.CarregarOperacoes();
            if (retorno == null)
            {
                Expression<Func<Operacoes, bool>> predicado = OperacaoEspecificacao.CarregarTodasOperacoes().Satisfeita();
                var retorn = _client.GetQuery<global::Contexto.Comum.Entidades.Operacoes>("Operacao/Consulta/CarregarOperacoes", predicado);
                if (retorn != null)
                {
                    return retorn.Where(x => x.CodigoEmpresa == codigoEmpresa).ToList();
                }
                return new List<Operacoes>();
            }
            return retorno.Where(x => x.CodigoEmpresa == codigoEmpresa).ToList();

        }

        /// <summary>
        /// Stores the operations in the secondary cache; CarregarOperacoes relies on it after a
        /// miss.
        /// </summary>
        public void AdicionarOperacoes(List<global::Contexto.Comum.Entidades.Operacoes> lista) => this._servicoCache.AdicionarOperacoes(lista);

        /// <summary>
        /// Loads an FCV with its alarms; when there are several matches, the first one in reply
        /// order is returned.
        /// </summary>
        public LinhaTabela CarregarFcvComAlarmes(int codigoFcv)
        {
            Expression<Func<LinhaTabela, bool>> predicado = OperacaoEspecificacao.CarregarFcvPorCodigo(codigoFcv).Satisfeita();
            var retorn = _client.GetQuery<LinhaTabela>("Operacao/Consulta/CarregarLinhasTabelasComAlarmes", predicado);
            return retorn.FirstOrDefault();
        }

        /// <summary>
        /// Alarm counters for an FCV and user. A null reply becomes an empty counter with only
        /// CodigoLinhaTabela set, so callers always get an object.
        /// </summary>
        public ContadorAlarmes CarregarContadorPorFCV(int codigo, int codigoUsuario)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoFcv", codigo.ToString() },
                                                             { "codigoUsuario", codigoUsuario.ToString() }};
            var res = this._client.GetObject<ContadorAlarmes>("Operacao/Consulta/CarregarContadorAlarmesPorFcvEUsuario", parametros);
            return res ?? new ContadorAlarmes { CodigoLinhaTabela = codigo };
        }

        /// <summary>
        /// Loads detours for a set of enlaces. Codes are sent as list[0], list[1] and so on; a null
        /// or empty list sends a single "list" key with a null value. Each detour's Pontos are
        /// sorted by Sequencia, and a null reply gives null, not an empty list.
        /// </summary>
        public IList<EnlaceDesvio> CarregarEnlacesDesviosPorEnlaces(List<int> enlaces)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();

            int i = 0;

            if (enlaces != null && enlaces.Count > 0)
            {
                enlaces.ForEach(a => { parametros[$"list[{i}]"] = a.ToString(); i++; });
            }
            else parametros[$"list"] = null;

            var desvios = this._client.GetListaObjeto<EnlaceDesvio>("Operacao/Consulta/CarregarEnlacesDesviosPorEnlaces", parametros);

            // The points are sorted in parallel; each detour replaces only its own list, and a
            // detour without points keeps null.
            if (desvios != null)
            {
                desvios.AsParallel().ForAll(a => a.Pontos = a.Pontos != null ? a.Pontos.OrderBy(b => b.Sequencia).ToList() : null);
                return desvios.ToList();
            }

            return null;
        }

        /// <summary>
        /// Shapes to draw for an alarm; the formas string is passed to the route unchanged.
        /// </summary>
        public IEnumerable<Forma> CarregarFormasPlotagemAlarme(string formas)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "formas", formas  }
            };
            return this._client.GetListaObjeto<Forma>("Operacao/Consulta/CarregarFormasPlotagemAlarme", parametros);
        }

        public IEnumerable<VeiculoAlarme> CarregarAlarmesPorFCV(int codigoFCV)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoFCV", codigoFCV.ToString() }
            };
            return this._client.GetListaObjeto<VeiculoAlarme>("Operacao/Consulta/CarregarAlarmesPorFCV", parametros);
        }

        /// <summary>
        /// Alarms of an FCV filtered by access level; the reply is materialized, so a null reply
        /// would throw here.
        /// </summary>
        public IList<VeiculoAlarme> CarregarVeiculosAlarmesPorLinhaTabela(int codLinhaTabela, int nivelAcesso)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoLinhaTabela", codLinhaTabela.ToString() },
                { "nivelAcesso", nivelAcesso.ToString() }
            };
            var alarmes = this._client.GetListaObjeto<VeiculoAlarme>("Operacao/Consulta/CarregarVeiculosAlarmesPorLinhaTabela", parametros);
            return alarmes.ToList();
        }

        /// <summary>
        /// Terminals of an FCV through the plain terminals route, unlike the shapes route used
        /// above.
        /// </summary>
        public IEnumerable<LinhaTerminal> CarregarTerminaisPorFCV(int codigoFCV)
        {
            Expression<Func<LinhaTerminal, bool>> predicado = OperacaoEspecificacao.CarregarTerminaisPorFCV(codigoFCV).Satisfeita();
            return this._client.GetQuery<LinhaTerminal>("Operacao/Consulta/CarregarLinhasTerminais", predicado);
        }

        /// <summary>
        /// Route diagrams for a line, materialized into a list.
        /// </summary>
        public IList<Rotograma> CarregarRotogramas(int codigoLinha)
        {
            Expression<Func<Rotograma, bool>> predicado = OperacaoEspecificacao.CarregarRotogramasPorCodigoLinha(codigoLinha).Satisfeita();
            var rotogramas = this._client.GetQuery<Rotograma>("Operacao/Consulta/CarregarRotogramas", predicado);
            return rotogramas.ToList();
        }

        /// <summary>
        /// Line entities for one line and group code. CarregarPlanejamentoPorCodigoLinha calls this
        /// twice for each enlace.
        /// </summary>
        public IList<LinhaEntidade> CarregarLinhasEntidadesPorLinhaEGrupoEntidade(int codigoLinha, int codigoGrupoEntidade)
        {
            Expression<Func<LinhaEntidade, bool>> predicado = OperacaoEspecificacao
                .CarregarLinhasEntidadesPorLinhaEGrupoEntidade(codigoLinha, codigoGrupoEntidade).Satisfeita();
            var linhasEntidades = this._client.GetQuery<LinhaEntidade>("Operacao/Consulta/CarregarLinhasEntidades", predicado);
            return linhasEntidades.ToList();
        }

        /// <summary>
        /// Each entry of linhasEGrupos is sent under an indexed key, for example linhasEGrupos[0]
        /// and linhasEGrupos[1]. The strings are sent as given, with no check of their format.
        /// </summary>
        public IList<LinhaEntidade> CarregarLinhasEntidadesPorLinhaEGrupoEntidade(IList<string> linhasEGrupos)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            int i = 0;
            foreach (var lg in linhasEGrupos)
            {
                parametros.Add($"linhasEGrupos[{i}]", lg);
                i++;
            }
            var linhasEntidades = this._client.GetListaObjeto<LinhaEntidade>("Operacao/Consulta/CarregarLinhasEntidadesDicionario", parametros);
            return linhasEntidades.ToList();
        }

        /// <summary>
        /// Returns true when at least one call-up link exists for the alarm. A null reply counts as
        /// false.
        /// </summary>
        public bool ExisteConvocacaoParaAlarme(int codigoAlarme)
        {
            Expression<Func<VinculoConvocacaoAlarme, bool>> predicado = OperacaoEspecificacao.CarregarConvocacaoPorCodigo(codigoAlarme).Satisfeita();
            var result = this._client.GetQuery<VinculoConvocacaoAlarme>("Operacao/Consulta/CarregarVinculosConvocacoesAlarmes", predicado);

            return result != null && result.FirstOrDefault() != null;
        }

        /// <summary>
        /// Batch version that lets the service decide: codes go as codigosAlarmes[0],
        /// codigosAlarmes[1] and so on, and the route returns one bool for the whole set.
        /// </summary>
        public bool ExisteConvocacaoParaAlarme(IEnumerable<int> codigosAlarmes)
        {
            Dictionary<string, string> dicParametros = new Dictionary<string, string>();
            int i = 0;
            codigosAlarmes.Each(e =>
            {
                dicParametros.Add($"codigosAlarmes[{i}]", e.ToString());
                i++;
            });
            return this._client.GetObject<bool>("Operacao/Consulta/ExisteConvocacaoParaAlarme", dicParametros);
        }

        /// <summary>
        /// Dynamic alarm details for one alarm, materialized into a list.
        /// </summary>
        public IList<VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigoAlarme(int codigoVeiculoAlarme)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "codigoVeiculoAlarme", codigoVeiculoAlarme.ToString() }
            };
            var alarmesInfDin = this._client.GetListaObjeto<VeiculoAlarmeInfDin>("Operacao/Consulta/CarregarVeiculosAlarmesInfDinPorCodigo", parametros);
            return alarmesInfDin.ToList();
        }

        /// <summary>
        /// Vehicle together with its type. FirstOrDefault returns null when nothing matches, unlike
        /// the next method.
        /// </summary>
        public Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            Expression<Func<Veiculo, bool>> predicado = OperacaoEspecificacao.CarregarVeiculoPorCodigo(codigoVeiculo).Satisfeita();
            var veiculos = this._client.GetQuery<Veiculo>("Operacao/Consulta/CarregarVeiculosComTipo", predicado);
            return veiculos.FirstOrDefault();
        }

        /// <summary>
        /// First() throws InvalidOperationException when no vehicle type has this code.
        /// </summary>
        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            Expression<Func<TipoVeiculo, bool>> predicado = OperacaoEspecificacao.CarregarTipoVeiculoPorCodigo(codigoTipoVeiculo).Satisfeita();
            var veiculos = this._client.GetQuery<TipoVeiculo>("Operacao/Consulta/CarregarTiposVeiculos", predicado);
            return veiculos.First();
        }

        /// <summary>
        /// Cache-first plan for a line. On a miss, the line's enlaces and terminals are loaded and
        /// wrapped in a PlanejamentoDE. Each enlace gets a "start &gt; end" description and the
        /// controls for both of its groups, and the finished plan is stored before it is returned.
        /// Null is returned and nothing is cached when the line has no enlaces.
        /// </summary>
        public PlanejamentoDE CarregarPlanejamentoPorCodigoLinha(int codigoLinha)
        {
            PlanejamentoDE planejamento = _servicoCache.CarregarPlanejamentoPorCodigoLinha(codigoLinha);

            if (planejamento == null)
            {
                Dictionary<string, string> parametros = new Dictionary<string, string>() { { "codigoLinha", codigoLinha.ToString() } };

                var linhaEnlace = this._client.GetListaObjeto<LinhaEnlace>("Operacao/Consulta/CarregarLinhasEnlacesETerminais", parametros);

                if (linhaEnlace != null && linhaEnlace.Any())
                {
                    // The line caption comes from the first enlace's Linha, as "Identificador -
                    // Descricao"; all enlaces are taken to share that line.
                    var planejamentoDE = new PlanejamentoDE(linhaEnlace) { DescricaoLinha = linhaEnlace.First().Linha.Identificador + " - " + linhaEnlace.First().Linha.Descricao };
                    // Only shapes whose status equals the numeric code of StatusForma.Ativa are
                    // used for the descriptions.
                    var statusForma = StatusForma.Ativa.GetHashCode();
                    foreach (var enlace in linhaEnlace)
                    {
                        // The start and end shapes are matched by group code, and the first active
                        // match is taken.
                        var formaIni = enlace.Linha.LinhasFormas.Where(r => r.Forma.StatusForma == statusForma).FirstOrDefault(f => f.CodigoGrupo == enlace.CodigoGrupoEntidadeIni);
                        var formaFim = enlace.Linha.LinhasFormas.Where(r => r.Forma.StatusForma == statusForma).FirstOrDefault(f => f.CodigoGrupo == enlace.CodigoGrupoEntidadeFim);

                        // A missing shape leaves its side blank: with only an end shape "B", the
                        // description is " > B". First throws if the plan holds no enlace with
                        // this code.
                        planejamentoDE.Enlaces.First(e => e.Codigo == enlace.Codigo).Descricao = (formaIni != null ? formaIni.Forma.Descricao : string.Empty) + " > " + (formaFim != null ? formaFim.Forma.Descricao : string.Empty);

                        // Two service requests are made per enlace, so a line with 10 enlaces
                        // makes 20 calls to the line-entities route.
                        planejamentoDE.SetControles(CarregarLinhasEntidadesPorLinhaEGrupoEntidade(codigoLinha, enlace.CodigoGrupoEntidadeIni));
                        planejamentoDE.SetControles(CarregarLinhasEntidadesPorLinhaEGrupoEntidade(codigoLinha, enlace.CodigoGrupoEntidadeFim));
                    }
                    // The plan is stored only after every enlace is described, so the cache never
                    // holds a partial plan.
                    this.ManterPlanejamentoPorCodigoLinha(planejamentoDE, codigoLinha);
                    return planejamentoDE;
                }

                return null;
            }

            return planejamento;
        }

        /// <summary>
        /// Writes the plan to the secondary cache, which CarregarPlanejamentoPorCodigoLinha reads
        /// next time.
        /// </summary>
        public bool ManterPlanejamentoPorCodigoLinha(PlanejamentoDE objPlanejamentoDE, int codigoLinha) => _servicoCache.ManterPlanejamentoPorCodigoLinha(objPlanejamentoDE, codigoLinha);

        /// <summary>
        /// Same justifications route as above, called with plain parameters for rule origin and
        /// company, and returning a single ListaJustificativas object.
        /// </summary>
        public ListaJustificativas CarregarPorRegraOrigem(string regraOrigem, int codigoEmpresa)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "regraOrigem", regraOrigem },
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };
            return this._client.GetObject<ListaJustificativas>("Operacao/Consulta/CarregarJustificativas", parametros);
        }

        /// <summary>
        /// Same steps as CarregarEnlacesPorCodigoLinhaFcv, with the predicate from
        /// CarregarPorCodigoLinhaFcvTeste.
        /// </summary>
        public List<LinhaEnlace> CarregarEnlacesPorCodigoLinhaFcvTeste(int codigoLinhaTabela)
        {
            Expression<Func<LinhaEnlace, bool>> predicado = OperacaoDetalhesEspecificacao
                                         .CarregarPorCodigoLinhaFcvTeste(codigoLinhaTabela).Satisfeita();

            var linhasEnlaces = this._client.GetQuery<LinhaEnlace>("Operacao/Consulta/CarregarLinhasEnlacesComEnlacesItinerarios", predicado);
            linhasEnlaces.AsParallel().ForAll(i =>
              i.LinhasEnlacesItinerarios = i.LinhasEnlacesItinerarios.OrderBy(e => e.Sequencia).ToList());
            return linhasEnlaces.ToList();
        }

        /// <summary>
        /// Terminal change information for one FCV, returned as the service sends it.
        /// </summary>
        public TerminalTrocaOP CarregarTerminalTrocaPorFCV(int fcv)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "fcv", fcv.ToString() }
            };
            return this._client.GetObject<TerminalTrocaOP>("Operacao/Consulta/CarregarTerminalTrocaPorFCV", parametros);
        }

        public HistoricoExecucaoFCVQuery CarregarHistoricoExecucaoFCV(int fcv)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                { "fcv", fcv.ToString() }
            };
            return this._client.GetObject<HistoricoExecucaoFCVQuery>("Operacao/Consulta/CarregarHistoricoExecucaoFCV", parametros);
        }

        /// <summary>
        /// Sends no parameters and returns the line event codes as a list.
        /// </summary>
        public List<int> CarregarEventoLinhaConsulta()
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            var result = this._client.GetListaObjeto<int>("Operacao/Consulta/CarregarEventoLinha", parametros);
            return result.ToList();
        }

        /// <summary>
        /// Asks the service to remove the FCV; the string reply from GetString is discarded.
        /// </summary>
        public void RemoverFcv(int fcv)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                                        { "fcv", fcv.ToString() }
                                    };
            this._client.GetString("Operacao/Consulta/RemoverFcv", parametros);
        }

        /// <summary>
        /// Removes the FCV's control entries and returns the service's bool reply.
        /// </summary>
        public bool RemoverFcvsControle(int fcv)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>() {
                                        { "fcv", fcv.ToString() }
                                    };
            return this._client.GetObject<bool>("Operacao/Consulta/RemoverFcvsControle", parametros);
        }

        /// <summary>
        /// Enlaces of a line's itinerary for one group code, returned in the route's order.
        /// </summary>
        public List<LinhaEnlace> CarregarItinerarioEnlaces(int codigoLinha, int codigoGrupoEntidade)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string> {
                { "codigoLinha", codigoLinha.ToString() },
                { "codigoGrupoEntidade", codigoGrupoEntidade.ToString() }
            };
            var itinerarioEnlaces = this._client.GetListaObjeto<LinhaEnlace>("Operacao/Consulta/CarregarItinerarioEnlaces", parametros);
            return itinerarioEnlaces.ToList();
        }
    }
}
