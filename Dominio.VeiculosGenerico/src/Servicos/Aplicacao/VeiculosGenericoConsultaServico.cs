/*
 * Answers vehicle-tracking queries for the application layer by sending parameters to the client
 * on "VeiculosGenerico/Consulta/..." routes and returning or lightly reshaping the replies. Most
 * methods build a string dictionary or a specification, call one of the client's Get/Post methods
 * and return the result. Grid, alarm-summary, pending-alarm and real-time update members instead
 * forward to a VeiculosGenericoConsultaServicoCache, which the constructor builds with the same
 * client and a reference to this service. Dates usually go as "u"-format strings after conversion
 * to UTC, and lists go as indexed keys or joined strings. The history-by-date overload that takes
 * extraTempo stitches up to three queries into one time-ordered list. Disposing releases both the
 * client and the cache.
 */
using Aplicacao.Geral;
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Especificacao;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.ObjetoValor.Eventos;
using InfraEstrutura.Geral;
using InfraEstrutura.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using OperacaoVeiculoAlarmeResumo = Contexto.VeiculosGenerico.Entidades.OperacaoVeiculoAlarmeResumo;
using Operacoes = Contexto.VeiculosGenerico.Entidades.Operacoes;
using Setor = Contexto.VeiculosGenerico.Entidades.Setor;
using AlarmeEvento = Contexto.VeiculosGenerico.Entidades.AlarmeEvento;


namespace Dominio.VeiculosGenerico.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class VeiculosGenericoConsultaServico : IVeiculosGenericoConsultaServico, IDisposable
    {
        /// <summary>
        /// Shared with the cache built in the constructor, so both objects use this one instance
        /// and Dispose releases it.
        /// </summary>
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Created only in the constructor; several public members below are one-line forwards to
        /// it.
        /// </summary>
        private readonly VeiculosGenericoConsultaServicoCache _servicoCache;

        public VeiculosGenericoConsultaServico(
            IClienteGenerico client,
            ICache cache)
        {
            _client = client;
            // The cache receives the same client plus this service. It gets this reference before
            // the AutoMapper maps below are registered.
            _servicoCache = new VeiculosGenericoConsultaServicoCache(cache, _client, this);

            // Mapper.CreateMap is AutoMapper's static API, so these maps are registered globally
            // again each time a service instance is constructed. The RastreamentoHistorico to
            // HistoricoPonto map matches the MapearListaPara conversions in the history methods.
            Mapper.CreateMap<FiltroUsuarioVeiculo, FiltroUsuarioVeiculo>();
            Mapper.CreateMap<RastreamentoHistorico, HistoricoPonto>();

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed members are released only when disposing is true. The finalizer passes false, so
        /// it releases nothing here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The client is disposed before the cache, even though the cache also holds this
                // same client.
                _client.Dispose();

                _servicoCache.Dispose();
            }
        }

        ~VeiculosGenericoConsultaServico()
        {
            Dispose(false);
        }

        /// <summary>
        /// Posts every CodigoVeiculo in one request, then sets Motorista on each element from the
        /// first reply entry with a matching CodigoVeiculo. A null reply or no match gives an empty
        /// string. The same collection that was passed in is returned.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> PopularMotorista(ICollection<VeiculoItemGrid> veiculos)
        {
            var avlsSessoes = _client.PostObject<IEnumerable<EstatisticosAvlsSessoes>, IEnumerable<int>>("VeiculosGenerico/Consulta/CarregarMotoristasVeiculosTempoReal", veiculos.Select(x => x.CodigoVeiculo));
            veiculos.ToList().ForEach(x => x.Motorista = avlsSessoes?.FirstOrDefault(t => t.CodigoVeiculo == x.CodigoVeiculo)?.NomeMotorista ?? "");
            return veiculos;
        }

        //Alarmes Telemetria - VeiculosGenerico 
        public FiltroUsuarioVeiculo CarregarFiltroUsuarioVeiculo(int codigoUsuario)
        {
            // The specification selects the filter records of one user. The server may return
            // several of them.
            var especificacao = VeiculosGenericoEspecificacao
                                .CarregarFiltroUsuarioVeiculoPorUsuario(codigoUsuario)
                                .Satisfeita();

            var filtroUsuarioVeiculo = _client.GetQuery<FiltroUsuarioVeiculo>("VeiculosGenerico/Consulta/CarregarFiltrosUsuariosVeiculos", especificacao);

            // When several filters come back, the last one is used. A null or empty reply yields
            // null.
            return filtroUsuarioVeiculo != null && filtroUsuarioVeiculo.Any() ? filtroUsuarioVeiculo.LastOrDefault() : null;
        }

        public IList<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(int codigoVeiculo, DateTime dtAte, int diasAnteriores,List<string> alarmesSelecionados)
        {
            // All values travel as strings in a query dictionary.
            var parametros = new Dictionary<string, string>();
            parametros["codigoVeiculo"] = codigoVeiculo.ToString();
            // The "u" format appends a Z, but dtAte is not converted to UTC here, unlike most
            // other methods in this class.
            parametros["dtAte"] = string.Format("{0:u}", dtAte);
            parametros["diasAnteriores"] = diasAnteriores.ToString();
            // Alarms become indexed keys: ["x","y"] produces alarmes[0]=x and alarmes[1]=y.
            // alarmesSelecionados must not be null, because ForEach is called on it directly.
            int i = 0;
            alarmesSelecionados.ForEach(a =>
            {
                parametros[string.Format("alarmes[{0}]", i)] = a;
                i++;
            });
            IEnumerable<VeiculoATelemetriaMotorista> lista = _client.GetObject<IEnumerable<VeiculoATelemetriaMotorista>>("VeiculosGenerico/Consulta/CarregarVeiculosAlarmesTelemetriaPorParametro", parametros);

            // The reply is materialised with ToList, so the client must return a non-null
            // sequence.
            return lista.ToList();
        }

        public FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos()
        {
            // The cached filters are used when present. Otherwise they are rebuilt from the
            // vehicle grid, every telemetry alarm and all operations, and this method does not
            // store the rebuilt value.
            var filtrosDisponiveis = _servicoCache.CarregarFiltrosDisponiveisVeiculos();
            if(filtrosDisponiveis == null)
            { 
                var veiculos = CarregarVeiculosPeriodicosGrid();
                var alarmes = _client.GetListaObjeto<AlarmeEvento>("VeiculosGenerico/Consulta/CarregarAlarmesTelemetria", null);
                return new FiltrosDisponiveisVE(veiculos, alarmes, CarregarOperacoes());
            }
            else
                return filtrosDisponiveis;
        }

        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoAlarme", codigoAlarme.ToString()},
            };

            // The endpoint returns a list, but only its first element is kept. An empty list
            // yields null.
            var veiculosAlarme = _client.GetListaObjeto<VeiculoATelemetriaMotorista>("VeiculosGenerico/Consulta/CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme", parametros);

            return veiculosAlarme.FirstOrDefault();
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaComFiltros(int codigoVeiculo, List<int> codigosOperacoes, List<string> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue,int first,int skip)
        {
            // Builds the query for one page of a vehicle's telemetry alarms, filtered by
            // operation, alarm, status and date.
            var parametros = new Dictionary<string, string>() { ["codigoVeiculo"] = codigoVeiculo.ToString() };
            int i = 0;
            string ops = string.Empty;
            // Operation codes are joined with ";": [3,7] becomes "3;7". A null or empty list sends
            // an empty string. The counter i is incremented here but reset before it is used.
            if (codigosOperacoes != null && codigosOperacoes.Count > 0)
            {
                codigosOperacoes.ForEach(op =>
                {
                    ops = string.IsNullOrEmpty(ops) ? op.ToString() : ops + ";" + op.ToString();
                    i++;
                });
            }
            parametros["codigosOperacoes"] = ops;
            i = 0;
            // Selected alarms use indexed keys. When there are none, a single key
            // alarmesSelecionados is sent with a null value instead.
            if (alarmesSelecionados != null && alarmesSelecionados.Count > 0)
            {
                alarmesSelecionados.ForEach(a =>
                {
                    parametros[string.Format("alarmesSelecionados[{0}]", i)] = a;
                    i++;
                });
            }
            else
                parametros["alarmesSelecionados"] = null;

            i = 0;
            // status has no null check, so callers must pass a list, even an empty one. An empty
            // list adds no status keys.
            status.ForEach(s =>
            {
                parametros[string.Format("status[{0}]", i)] = s;
                i = i + 1;
            });

            // A date is converted to UTC before formatting. A missing date sends an empty string.
            parametros["dataHora"] = dataHora.HasValue ? string.Format("{0:u}", dataHora.Value.ToUniversalTime()) : "";
            // A present value is rendered by bool.ToString as "True" or "False". A missing value
            // sends lowercase "false".
            parametros["maiorQue"] = maiorQue.HasValue ? maiorQue.ToString() : "false";

            // first and skip are forwarded unchanged as the paging arguments.
            parametros["first"] = first.ToString();
            parametros["skip"] = skip.ToString();

            return _client.GetListaObjeto<VeiculoATelemetriaMotorista>("VeiculosGenerico/Consulta/CarregarVeiculosAlarmesTelemetriaPaginado", parametros);


        }


        public IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid()
        {
            return _servicoCache.CarregarVeiculosPeriodicosGrid();
        }

        public IEnumerable<VeiculoItemGrid> RecarregarVeiculosPeriodicosGrid()
        {
            return _servicoCache.RecarregarVeiculosPeriodicosGrid();
        }

        public VeiculoItemGrid CarregarVeiculoPeriodicoGrid(int codigoVeiculo)
        {
            return _servicoCache.CarregarVeiculoPeriodicoGrid(codigoVeiculo);
        }

        public List<Operacoes> CarregarOperacoes()
        {
            // The specification asks for every operation, with no filter.
            var especificacao = VeiculosGenericoEspecificacao.CarregarTodasOperacoes().Satisfeita();
            var operacoes = _client.GetQuery<Operacoes>("VeiculosGenerico/Consulta/CarregarOperacoes", especificacao);

            // A null reply becomes an empty list, so callers always get a list.
            return operacoes != null ? operacoes.ToList() : new List<Operacoes>();
        }

        public void SetarAtualizacaoAlarmes() => _servicoCache.SetarAtualizacaoAlarmes();

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesResumoPorOperacoes(string operacoes)
        {

            // operacoes is sent as given; this method does not split or validate it.
            var parametros = new Dictionary<string, string>()
            {
                {"codigosOperacoesSelecionadas", operacoes }
            };

            return _client.GetListaObjeto<VeiculoAlarmeResumo>("VeiculosGenerico/Consulta/CarregarVeiculosAlarmesResumos", parametros);
        }

        public FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos(List<int> operacoes)
        {
            var filtrosDisponiveisVE = _servicoCache.CarregarFiltrosDisponiveisVeiculos();
            // The cached filters are returned as they are only when no operacoes are given;
            // otherwise the filters are rebuilt for those operations.
            if (filtrosDisponiveisVE == null || operacoes != null)
            {
                var veiculos = CarregarVeiculosPeriodicosGrid();
                var alarmes = _client.GetListaObjeto<AlarmeEvento>("VeiculosGenerico/Consulta/CarregarAlarmesTelemetria", null);
                // Only alarms whose operation code
                // (ObjetoAlarme.OperacaoTecnologia.Operacao.Codigo) is in operacoes are kept.
                // Contains scans the list once per alarm. The vehicles and operations are not
                // filtered.
                return new FiltrosDisponiveisVE(veiculos, alarmes.Where(al => operacoes.Contains(al.ObjetoAlarme.OperacaoTecnologia.Operacao.Codigo)), CarregarOperacoes());
            }
            else
                return filtrosDisponiveisVE;
        }
        
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid(bool usarCache)
        {
            // usarCache is passed straight through, and the cache decides whether to reuse or
            // reload.
            return _servicoCache.CarregarVeiculosPeriodicosGrid(usarCache);
        }

        /// <summary>
        /// Pending-alarm loading and its refresh trigger are both handled by the cache.
        /// </summary>
        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes() => _servicoCache.CarregarVeiculosOperacoesAlarmesPendentes();

        public void SetarAtualizacaoOperacoesVeiculosAlarmesPendentes() => _servicoCache.SetarAtualizacaoOperacoesVeiculosAlarmesPendentes();

        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            // Looks up a single alarm by code for plotting and returns the reply as given.
            var parametros = new Dictionary<string, string>()
            {
                { "codigoAlarme", codigoAlarme.ToString()},
            };

            return _client.GetObject<VeiculoAlarme>("VeiculosGenerico/Consulta/CarregarAlarmePlotagem", parametros);
        }

        public VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme)
        {
            var especificacao = VeiculosGenericoEspecificacao
                                .CarregarAlarmePorCodigo(codigoAlarme)
                                .Satisfeita();

            // The specification selects one alarm by code.
            var veiculoAlarme = _client.GetQuery<VeiculoAlarme>("VeiculosGenerico/Consulta/CarregarVeiculosAlarmes", especificacao);

            // SingleOrDefault returns null for no match and throws if more than one alarm shares
            // the code.
            return veiculoAlarme.SingleOrDefault();
        }

        public ListaJustificativas CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, int codigoEmpresa)
        {
            // Both the rule of origin and the company are needed to select the justification list.
            var parametros = new Dictionary<string, string>()
            {
                { "regraOrigem", regraOrigem },
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            return _client.GetObject<ListaJustificativas>("VeiculosGenerico/Consulta/CarregarJustificativas", parametros);
        }

        public IEnumerable<HistoricoPonto> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, Enumeradores.CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataBusca", string.Format("{0:u}",dataBusca.ToUniversalTime()) },
                { "condicaoBuscaHistorico", condicaoBuscaHistorico.GetHashCode().ToString() },
                { "quantidade", quantidade.ToString() },
            };

            // The reply is converted from RastreamentoHistorico to HistoricoPonto before
            // returning.
            var retorno = _client.GetListaObjeto<RastreamentoHistorico>("VeiculosGenerico/Consulta/CarregarHistoricoAdicional", parametros);
            return retorno.MapearListaPara<HistoricoPonto>();
        }


        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigo)
        {
            var especificacao = VeiculosGenericoEspecificacao
                               .CarregarTipoVeiculoPorCodigo(codigo)
                               .Satisfeita();

            var tipoVeiculo = _client.GetQuery<TipoVeiculo>("VeiculosGenerico/Consulta/CarregarTiposVeiculos", especificacao);

            // A null reply gives null; otherwise the first match is returned.
            return tipoVeiculo != null ? tipoVeiculo.FirstOrDefault() : null;
        }

        public TipoVeiculo CarregarTipoVeiculosPorCodigoVeiculo(int codigoVeiculo)
        {
            // Here the vehicle type is resolved on the server from the vehicle code, unlike the
            // specification-based lookup above.
            var parametros = new Dictionary<string, string>() { ["codigoVeiculo"] = codigoVeiculo.ToString() };

            return _client.GetObject<TipoVeiculo>("VeiculosGenerico/Consulta/CarregarTipoVeiculosPorCodigoVeiculo", parametros);
        }

        /// <summary>
        /// This member and the ones that follow, down to
        /// CarregarQuantidadeAlarmesPendentesPorVeiculo, pass their arguments unchanged to the
        /// cache, including a null codigoOperacao.
        /// </summary>
        public void AtualizarVeiculoOrigemEventoPeriodico(TPontoPeriodico item) => _servicoCache.AtualizarVeiculoOrigemEventoPeriodico(item);

        public void AtualizarVeiculoOrigemEventoStatus(TStatusVeiculo item) => _servicoCache.AtualizarVeiculoOrigemEventoStatus(item);

        public void AtualizarAlarmeVeiculo(IList<VeiculoAlarme> alarmes) => _servicoCache.AtualizarAlarmeVeiculo(alarmes);

        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo() => _servicoCache.CarregarVeiculosAlarmesResumo();

        public PopUpVeiculo CarregarVeiculosAlarmesResumoCodigoVeiculoAlarmeEvento(int codigoVeiculo, int codigoAlarmeEvento, List<int> codigoOperacao = null) => _servicoCache.CarregarVeiculosAlarmesResumoCodigoVeiculoAlarmeEvento(codigoVeiculo, codigoAlarmeEvento, codigoOperacao);

        public IEnumerable<PopUpVeiculo> CarregarVeiculosAlarmesResumoCodigoVeiculo(int codigoVeiculo, List<int> codigoOperacao = null) => _servicoCache.CarregarVeiculosAlarmesResumoCodigoVeiculo(codigoVeiculo, codigoOperacao);

        public void AdicionarVeiculoAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> novosAlarmes) => _servicoCache.AdicionarVeiculoAlarmeResumo(novosAlarmes);

        public void AdicionarVeiculoAlarmeResumo(OperacaoVeiculoAlarmeResumo novosAlarme) => _servicoCache.AdicionarVeiculoAlarmeResumo(novosAlarme);

        public void RemoverVeiculosAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> alarmesResumo) => _servicoCache.RemoverVeiculosAlarmeResumo(alarmesResumo);

        public void RemoverVeiculosAlarmeResumo(OperacaoVeiculoAlarmeResumo alarmesResumo) => _servicoCache.RemoverVeiculosAlarmeResumo(alarmesResumo);

        public void AtualizarDataUltimoAlarmeVeiculo(int codigoVeiculo, DateTime dataAlarme) => _servicoCache.AtualizarDataUltimoAlarmeVeiculo(codigoVeiculo, dataAlarme);

        public IEnumerable<PopUpVeiculo> CarregarVeiculosAlarmesResumoCodigoVeiculo(List<int> codigosVeiculo, List<int> codigoOperacao = null) => _servicoCache.CarregarVeiculosAlarmesResumoCodigoVeiculo(codigosVeiculo, codigoOperacao);

        public IEnumerable<UltimaDataAlarmeVeiculo> CarregarUltimasDatasAlarmesVeiculos(List<int> codigosAlarmes) => _servicoCache.CarregarUltimasDatasAlarmesVeiculos(codigosAlarmes);

        public int CarregarQuantidadeAlarmesPendentesPorVeiculo(int codigoVeiculo, List<int> operacoes) => _servicoCache.CarregarQuantidadeAlarmesPendentesPorVeiculo(codigoVeiculo,operacoes);

        public IEnumerable<HistoricoPonto> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "quantidade", quantidade.ToString() },
            };

            // The last records of the vehicle, limited by quantidade, are converted to
            // HistoricoPonto.
            var retorno = _client.GetListaObjeto<RastreamentoHistorico>("VeiculosGenerico/Consulta/CarregarUltimosHistoricosPorQuantidade", parametros);
            return retorno.MapearListaPara<HistoricoPonto>();
        }

        public List<HistoricoPonto> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var especificacao = VeiculosGenericoEspecificacao
                               .CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim)
                               .Satisfeita();

            // The server query is given DataHoraGMT as its ordering key. ToList materialises the
            // reply before mapping.
            var output = _client.GetQuery<RastreamentoHistorico>("VeiculosGenerico/Consulta/CarregarRastreamentosHistoricos", especificacao, h => h.DataHoraGMT, true).ToList();

            // Results are re-sorted locally by DataHoraGMT, with records without
            // a date first.
            return output.MapearListaPara<HistoricoPonto>().OrderBy(h => h.DataHoraGMT).ToList();
        }

        /// <summary>
        /// Loads the window, then may extend it backwards when it looks sparse and forwards when
        /// the vehicle ended stopped. The combined list is ordered by DataHora.
        /// </summary>
        public List<HistoricoPonto> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim, TimeSpan extraTempo, DateTime referencia)
        {
            var especificacao = VeiculosGenericoEspecificacao
                               .CarregarHistoricoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim)
                               .Satisfeita();

            // The first query covers exactly the requested window and is ordered by DataHoraGMT.
            var output = _client.GetQuery<RastreamentoHistorico>("VeiculosGenerico/Consulta/CarregarRastreamentosHistoricos", especificacao, h => h.DataHoraGMT, true).ToList();

            var retorno = output.MapearListaPara<HistoricoPonto>().OrderBy(h => h.DataHoraGMT).ToList();

            // First and last are taken from the unmapped reply in the order the server returned
            // it, and their DataHora values must be set.
            var primeiroRegistro = output.FirstOrDefault();
            var ultimoRegistro = output.LastOrDefault();


            if (ultimoRegistro != null)
            {


                // Backfill runs when the records span less than 70% of the requested window. With
                // a 10-hour window and records spanning 6 hours, the ratio 0.6 triggers it. A
                // zero-length window makes the ratio infinite or NaN, so the test is false.
                if (primeiroRegistro != null && (ultimoRegistro.DataHora.Value - primeiroRegistro.DataHora.Value).TotalMilliseconds / (dataHoraFim - dataHoraInicio).TotalMilliseconds < 0.7)
                {
                    var parametros = new Dictionary<string, string>();
                    // The first record's time is sent in UTC as the upper bound, and the server
                    // returns an earlier date to search from.
                    parametros["dataMaxima"] = string.Format("{0:u}", primeiroRegistro.DataHora.Value.ToUniversalTime());
                    parametros["codigoVeiculo"] = codigoVeiculo.ToString();

                    var dataLimiteBusca = _client.GetObject<DateTime>("VeiculosGenerico/Consulta/CarregarRastreamentosHistoricosDataInferior", parametros);

                    var dataMaximaBusca = primeiroRegistro.DataHora.Value;

                    // The earlier range starts 15 minutes before the date returned by the server
                    // and ends one second before the first record, so that record is not fetched
                    // twice.
                    especificacao = VeiculosGenericoEspecificacao
                            .CarregarHistoricoPorData(codigoVeiculo, dataLimiteBusca.AddMinutes(-15), dataMaximaBusca.AddSeconds(-1))
                            .Satisfeita();

                    // This query orders by DataHora instead of DataHoraGMT. Its rows are appended
                    // after the already sorted window.
                    retorno.AddRange(_client.GetQuery<RastreamentoHistorico>("VeiculosGenerico/Consulta/CarregarRastreamentosHistoricos", especificacao, h => h.DataHora, true)
                        .MapearListaPara<HistoricoPonto>());
                }

                // Parado is compared with "T" and must not be null. When the last record is
                // stopped, up to extraTempo more history is read after it.
                if (ultimoRegistro.Parado.Equals("T"))
                {
                    // Starting one second after the last record keeps it from appearing twice.
                    var dataLimiteBusca = ultimoRegistro.DataHora.Value.AddSeconds(1);
                    var dataMaximaBusca = dataLimiteBusca.Add(extraTempo);

                    especificacao = VeiculosGenericoEspecificacao
                        .CarregarHistoricoPorData(codigoVeiculo, dataLimiteBusca, dataMaximaBusca)
                        .Satisfeita();

                    output = _client.GetQuery<RastreamentoHistorico>("VeiculosGenerico/Consulta/CarregarRastreamentosHistoricos", especificacao, h => h.DataHora, true).ToList();
                    // Only a non-empty reply is appended.
                    if (output != null && output.Count > 0)
                    {
                        var retornoFinal = output.MapearListaPara<HistoricoPonto>().ToList();
                        retorno.AddRange(retornoFinal);
                    }
                }
            }

            // The final sort by DataHora merges the window, the backfill and the forward extension
            // into a single timeline.
            return retorno.OrderBy(rh => rh.DataHora).ToList();
        }

        /// <summary>
        /// A null resumo is forwarded to the cache unchanged.
        /// </summary>
        public void CarregarDescricaoAlarmeEvento(IEnumerable<OperacaoVeiculoAlarmeResumo> resumo = null) => _servicoCache.CarregarDescricaoAlarmeEvento(resumo);

        public Referencias CarregarReferenciasPorCodigoOperacao(int codigoOperacao)
        {
            var parametros = new Dictionary<string, string>()
            {
                {"codigoOperacao", codigoOperacao.ToString()},
            };

            // Loads the references of one operation.
            return _client.GetObject<Referencias>("VeiculosGenerico/Consulta/CarregarReferenciasPorCodigoOperacao", parametros);
        }

        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, Enumeradores.TipoReferencia tipoReferencia)
        {
            var parametros = new Dictionary<string, string>();
            parametros["codigoTipoReferencia"] = codigoTipoReferencia.ToString();
            // Unlike the history call, this enum is sent by its name, because Enum.ToString
            // produces the member name.
            parametros["tipoReferencia"] = tipoReferencia.ToString();

            return _client.GetObject<TipoReferenciaForma>("VeiculosGenerico/Consulta/CarregarTipoReferenciaFormaPorCodigoDoTipo", parametros);
        }

        public void SetarAtualizacaoStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            // The real-time command status is handed to the cache without any change here.
            _servicoCache.SetarAtualizacaoStatusComandosTempoReal(statusComandosTempoReal);
        }

        public Sensores CarregarSensoresPorEmpresa(int codigoEmpresa)
        {

            var parametros = new Dictionary<string, string>()
            {
                { "codigoEmpresa", codigoEmpresa.ToString()},
            };

            // Loads the sensor set configured for one company.
            return _client.GetObject<Sensores>("VeiculosGenerico/Consulta/CarregarSensoresPorEmpresa", parametros);
        }

        public List<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            // The vehicle codes go in a POST body rather than in the query.
            var retorno = _client.PostObject<List<VeiculoManutencao>, List<int>>("VeiculosGenerico/Consulta/CarregarManutencaoVeiculo", codigosVeiculos);

            // A null reply becomes an empty list. Otherwise ToList makes a new list from the
            // reply.
            if (retorno != null)
                return retorno.ToList();
            else
                return new List<VeiculoManutencao>();

        }


        public void RecarregarVeiculosAlarmesResumo() => _servicoCache.RecarregarVeiculosAlarmesResumo();

        public IEnumerable<Setor> CarregarSetores(string valor, int codigoUsuario)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "valor", valor },
                { "codigoUsuario", codigoUsuario.ToString()}
            };

            // valor is sent as given, together with the user, to the route that returns sectors
            // with coordinates.
            return _client.GetListaObjeto<Setor>("VeiculosGenerico/Consulta/CarregarSetoresComCoordenadas", parametros);
        }

        public IEnumerable<Setor> CarregarSetoresUsuario(int codigoUsuario)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoUsuario", codigoUsuario.ToString()}
            };

            // Lists the sectors available to one user.
            return _client.GetListaObjeto<Setor>("VeiculosGenerico/Consulta/CarregarSetoresUsuario", parametros);
        }

        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoEmpresa", codigoEmpresa.ToString()}
            };

            // Lists the macro-sectors of one company.
            return _client.GetListaObjeto<MacroSetor>("VeiculosGenerico/Consulta/CarregarMacroSetores", parametros);
        }

        public IEnumerable<SetorArea> CarregarAreasSetor(int codigoSetor)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoSetor", codigoSetor.ToString()}
            };

            // Lists the areas that make up one sector.
            return _client.GetListaObjeto<SetorArea>("VeiculosGenerico/Consulta/CarregarAreasSetor", parametros);
        }

        public IEnumerable<MacroSetorCoordenada> CarregarCoordenadasMacroSetor(int codigoMacroSetor)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoMacroSetor", codigoMacroSetor.ToString()}
            };

            // Lists the coordinates of one macro-sector.
            return _client.GetListaObjeto<MacroSetorCoordenada>("VeiculosGenerico/Consulta/CarregarCoordenadasMacroSetor", parametros);
        }

        public IEnumerable<ReferenciaForma> ConsultaReferencias(string valor, int codigoEmpresa)
        {
            // valor is passed through unchanged and the search is scoped to one company.
            var parametros = new Dictionary<string, string>()
            {
                { "valor", valor },
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            return _client.GetListaObjeto<ReferenciaForma>("VeiculosGenerico/Consulta/ConsultaReferencias", parametros);
        }

        public IEnumerable<Passagens> CarregarPassagens(DateTime dataInicio, DateTime dataFim, int codigoUsuario, double lat, double lng, double raio)
        {
            // The dates are converted to UTC before formatting.
            var parametros = new Dictionary<string, string>
            {
                {"dataInicio" ,  string.Format("{0:u}",dataInicio.ToUniversalTime()) },
                {"dataFim", string.Format("{0:u}",dataFim.ToUniversalTime()) },
                {"codigoUsuario", codigoUsuario.ToString() },
                {"lat", lat.ToString().Replace(',','.') },
                {"lng", lng.ToString().Replace(',','.') },
                {"raio", raio.ToString().Replace(',','.') }

            };

            return _client.GetListaObjeto<Passagens>("VeiculosGenerico/Consulta/CarregarPassagens", parametros);
        }

        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            var parametros = consultaPassagem;
            // Same route as the overload above, but the whole ConsultaPassagem object is posted as
            // the body.
            return _client.PostObject<IEnumerable<Passagens>, ConsultaPassagem>("VeiculosGenerico/Consulta/CarregarPassagens", parametros);
        }

        public DetalhesPassagem CarregarDetalhesPassagens(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            // Both ends of the period are converted to UTC.
            var parametros = new Dictionary<string, string>()
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataInicio", string.Format("{0:u}",dataInicio.ToUniversalTime()) },
                { "dataFim", string.Format("{0:u}",dataFim.ToUniversalTime()) }
            };

            return _client.GetObject<DetalhesPassagem>("VeiculosGenerico/Consulta/CarregarDetalhesPassagens", parametros);
        }

        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoTipoUsuario", codigoTipoUsuario.ToString() }
            };

            // Loads the pass-control permissions of one user type.
            return _client.GetObject<PermissoesControlePassagem>("VeiculosGenerico/Consulta/CarregarPermissoesControlePassagemTipoUsuario", parametros);
        }

        public string CarregarSetorVeiculo(int veiculoid)
        {

            // The veiculoid argument is sent under the key codigoVeiculo.
            var parametros = new Dictionary<string, string>()
            {
                { "codigoVeiculo", veiculoid.ToString() }
            };

            return _client.GetObject<string>("VeiculosGenerico/Consulta/CarregarSetorVeiculo", parametros);
        }

        public List<Setor> CarregarSetoresPorPonto(double latitude, double longitude, int codigoUsuario)
        {
            var parametros = new Dictionary<string, string>()
            {
                ["codigoUsuario"] = codigoUsuario.ToString()
            };

            // Every sector of the user is fetched from a Setores route, with its areas and
            // coordinates, and tested locally.
            var setoresPontos = _client.GetListaObjeto<Setor>("Setores/Consulta/CarregarSetoresAreasECoordenadasPorUsuario", parametros);

            var listaSetores = new List<Setor>();

            setoresPontos.ToList().ForEach(setor =>
            {

                // Each area becomes one polygon of Posicao values, with latitude and longitude
                // cast to double. An area without coordinates becomes an empty polygon.
                var pontosArea = setor.Areas.Select(a => a.Coordenadas != null ? a.Coordenadas.Select(c => new Posicao((double)c.Latitude, (double)c.Longitude)).ToList() : new List<Posicao>());

                // A sector is kept when IdentificaPontoForma reports the point inside its list of
                // polygons. Sectors keep the server's order.
                if (IdentificaPontoForma.IsPointInListPolygon(pontosArea.ToList(), new Posicao(latitude, longitude), true))
                    listaSetores.Add(setor);
            });

            return listaSetores;
        }


        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            // Reads the measuring data of one vehicle for a period, with both dates in UTC.
            var parametros = new Dictionary<string, string>()
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataInicio", string.Format("{0:u}",dataInicio.ToUniversalTime()) },
                { "dataFim", string.Format("{0:u}",dataFim.ToUniversalTime()) }
            };

            return _client.GetListaObjeto<HistoricoTrena>("VeiculosGenerico/Consulta/CarregarDadosTrena", parametros);
        }

    }
}
