/*
 * Turns vehicle tracking history into JSON for the operations screens, for time windows taken from
 * request strings, from a trip's current link (enlace) in the real-time cache, or from the
 * realized times of a trip's terminals. Parsed windows go through private Historico overloads to
 * the consultation service, and the records are converted to HistoricoModel lists with
 * processaListaHistorico2Model or the HistoricoHelper methods. Most actions serialize with
 * defaults and reference loops dropped. An empty string or a serialized Exception stands for a
 * failed or empty search. The acao field records the current step so error logs can name it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dominio.Operacao.Contratos.Aplicacao;
using Area.Operacao.Models;
using Newtonsoft.Json;
using Area.Operacao.Helpers.Historico;
using Area.Operacao.Helpers.Detalhes;
using Dominio.Operacao.ObjetoValor;
using Contexto.Operacao.Entidades;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using Area.Comum.Filters;
using static Area.Comum.Models.ConfiguracoesAdmin;

namespace Area.Operacao.Controllers
{
    [HandleAccess]
    public class HistoricoController : Controller
    {
        /// <summary>
        /// Consultation service used for vehicles, history records, terminals and trips; every
        /// history query goes through it.
        /// </summary>
        private readonly IOperacaoConsultaServico _servico;
        /// <summary>
        /// Real-time cache read for a trip's current link, next link and current position.
        /// </summary>
        private readonly IOperacaoCache _servicoTempoRealCache;
        /// <summary>
        /// Label of the step in progress, written before each parse or search so the catch blocks
        /// in the string-based Historico overloads can log "Erro ao " plus the step.
        /// </summary>
        private string acao = string.Empty;

        public HistoricoController(IOperacaoConsultaServico servico, IOperacaoCache servicoTempoRealCache)
        {
            _servico = servico;
            _servicoTempoRealCache = servicoTempoRealCache;
        }

        /// <summary>
        /// Entry point that dispatches on buscarPor: "dia" and "periodo" reparse the raw strings in
        /// their own overloads, while "fcv" and "fcv-terminal" take the same path and use the
        /// window computed here. Any other value logs an invalid-filter error and returns an empty
        /// string.
        /// </summary>
        public string BuscarPor(int veiculo, string buscarPor, string arg1, string arg2, string arg3, string arg4, bool extraTempo, int fcv, string limiteChegada, string limiteSaida, string configuracao)
        {
            // arg1, arg3 and arg4 are always needed; arg2 (the end date) is needed only for a
            // period search.
            if (arg1 == null || arg3 == null || arg4 == null || (arg2 == null && buscarPor == "periodo"))
            {
                InfraEstrutura.Logger.Error(new Exception(App_GlobalResources.GeralOperacao.ParametrosFiltroInvalido));
                return string.Empty;
            }
            else
            {
                ConfiguracaoEnlace confEnlace = null;

                // The link configuration is deserialized only when supplied; otherwise null goes
                // on to the fcv history helper.
                if (configuracao != null)
                    confEnlace = configuracao.JsonToObject<ConfiguracaoEnlace>();

                var horaIni = DateTime.Now;
                var horaFim = DateTime.Now;

                try
                {
                    // Both times are taken on the date in arg1. A failed TryParse leaves the value
                    // at DateTime.MinValue rather than throwing.
                    DateTime.TryParse(arg1 + " " + arg3, out horaIni);
                    DateTime.TryParse(arg1 + " " + arg4, out horaFim);

                    // An end at or before the start is read as crossing midnight: arg1
                    // "2020-01-10", arg3 "22:00", arg4 "02:00" gives 22:00 on the 10th to 02:00 on
                    // the 11th.
                    if (horaFim <= horaIni)
                        horaFim = horaFim.AddDays(1);
                }
                catch
                {
                    // If adding a day overflows DateTime, buscarPor is cleared so the switch falls
                    // to the invalid-filter branch.
                    buscarPor = string.Empty;
                }

                switch (buscarPor)
                {
                    case "dia":
                        return this.Historico(veiculo, arg1, arg3, arg4, extraTempo);

                    case "periodo":
                        return this.Historico(veiculo, arg1, arg3, arg2, arg4, extraTempo);

                    case "fcv":
                        return this.Historico(veiculo, horaIni, horaFim, confEnlace, fcv);

                    case "fcv-terminal":
                        return this.Historico(veiculo, horaIni, horaFim, confEnlace, fcv);

                    default:
                        InfraEstrutura.Logger.Error(new Exception(App_GlobalResources.GeralOperacao.ParametrosFiltroInvalido));
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Single-day search: builds both ends from the same date with no midnight rollover, then
        /// hands off to the DateTime overload. Any exception is logged with the current acao label
        /// and turned into an empty string.
        /// </summary>
        private string Historico(int veiculo, string dia, string horaDe, string horaAte, bool extraTempo)
        {
            try
            {
                string horaDeTemp = string.Empty, horaAteTemp = string.Empty;
                DateTime horaDe2 = DateTime.Now, horaAte2 = DateTime.Now;

                horaDeTemp = dia + " " + horaDe;
                acao = "Parse data 'de'";
                DateTime.TryParse(horaDeTemp, out horaDe2);

                horaAteTemp = dia + " " + horaAte;
                acao = "Parse data 'ate'";
                DateTime.TryParse(horaAteTemp, out horaAte2);

                acao = "busca de historico";
                return Historico(veiculo, horaDe2, horaAte2, extraTempo);
            }
            catch (Exception e)
            {
                InfraEstrutura.Logger.Error(new Exception("Erro ao " + acao, e));
                return string.Empty;
            }
        }

        /// <summary>
        /// Period search with separate start and end dates; parsing and error handling match the
        /// single-day overload.
        /// </summary>
        private string Historico(int veiculo, string dataIni, string horaIni, string dataFim, string horaFim, bool extraTempo)
        {
            try
            {
                string horaDeTemp = string.Empty, horaAteTemp = string.Empty;
                DateTime horaDe2 = DateTime.Now, horaAte2 = DateTime.Now;

                horaDeTemp = dataIni + " " + horaIni;
                acao = "Parse data 'de'";
                DateTime.TryParse(horaDeTemp, out horaDe2);

                horaAteTemp = dataFim + " " + horaFim;
                acao = "Parse data 'ate'";
                DateTime.TryParse(horaAteTemp, out horaAte2);

                acao = "busca de historico";
                return Historico(veiculo, horaDe2, horaAte2, extraTempo);
            }
            catch (Exception e)
            {
                InfraEstrutura.Logger.Error(new Exception("Erro ao " + acao, e));
                return string.Empty;
            }
        }

        /// <summary>
        /// Core history search with an optional margin: when extraTempo is set and the vehicle has
        /// a company, the window is widened by the company's SinoticoDetalhesTempo on both sides
        /// and its SinoticoDetalhesDistancia becomes the distance limit passed on.
        /// </summary>
        private string Historico(int pVeiculo, DateTime pDe, DateTime pAte, bool extraTempo)
        {
            // Ticks of the requested end, captured before the window is widened, later used to
            // split records into before and after.
            var ticksLimite = pAte.Ticks;

            var veiculo = _servico.CarregarVeiculoPorCodigoComEmpresa(pVeiculo);
            int extraDistancia = 0;
            // The requested start is kept so the service gets it next to the widened window.
            var pDeOriginal = pDe;

            if (veiculo.Empresa != null & extraTempo)
            {
                pDe = pDe.Add(-(veiculo.Empresa.SinoticoDetalhesTempo.Value));
                pAte = pAte.Add(veiculo.Empresa.SinoticoDetalhesTempo.Value);
                extraDistancia = veiculo.Empresa.SinoticoDetalhesDistancia.Value;
            }

            // The query uses the widened window and also receives the company's extra time and the
            // original start.
            List<HistoricoDE> listaHistorico = _servico.CarregarHistoricoPorDataEReferencia(pVeiculo, pDe, pAte, veiculo.Empresa.SinoticoDetalhesTempo.Value, pDeOriginal);

            if (listaHistorico != null && listaHistorico.Count > 0)
            {
                List<HistoricoDE> listAnterior = null;
                List<HistoricoDE> listPosterior = null;

                List<HistoricoModel> listaModel = null;

                if (extraTempo)
                {
                    // Records at or before the requested end, newest first. A record exactly at
                    // the limit lands in both this list and the next.
                    listAnterior = listaHistorico
                                    .AsParallel()
                                    .Where(h => h.DataHora.Value.Ticks <= ticksLimite)
                                    .OrderByDescending(h => h.DataHora)
                                    .ToList();

                    // Records at or after the requested end, oldest first.
                    listPosterior = listaHistorico
                                    .AsParallel()
                                    .Where(h => h.DataHora.Value.Ticks >= ticksLimite)
                                    .OrderBy(h => h.DataHora)
                                    .ToList();
                }

                if (extraTempo)
                {
                    // Each side is converted on its own, the earlier side with the extra true
                    // flag, so the conversion walks outward from the limit in both directions.
                    listaModel = new List<HistoricoModel>(listAnterior.processaListaHistorico2Model(extraDistancia, true));

                    listaModel.AddRange(listPosterior.processaListaHistorico2Model(extraDistancia));

                    // The earlier side was built newest first, so the merged list is reordered by
                    // DataHora before returning.
                    listaModel = listaModel.AsParallel().OrderBy(h => h.DataHora).ToList();
                }
                else
                    listaModel = listaHistorico.processaListaHistorico2Model(extraDistancia);

                // Properties with default values are omitted and reference loops are skipped,
                // which keeps entity graphs from failing serialization.
                return JsonConvert.SerializeObject(listaModel, Formatting.None,
                    new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
            }
            else
                return JsonConvert.SerializeObject(new Exception(App_GlobalResources.GeralOperacao.BuscaSemRegistroEncontrado));
        }

        /// <summary>
        /// Search for a trip (fcv): the start is moved back by the vehicle company's extra time
        /// while the end stays at pAte. Terminals of the trip, the link configuration and the
        /// logged-in user's company go to HistoricoHelper.HistoricoEspecifico.
        /// </summary>
        private string Historico(int pVeiculo, DateTime pDe, DateTime pAte, ConfiguracaoEnlace configuracaoEnlace, int fcv)
        {
            var usuarioLogado = System.Web.Security.Membership.GetUser() as UsuarioMembership;

            var veiculo = _servico.CarregarVeiculoPorCodigoComEmpresa(pVeiculo);

            List<HistoricoDE> listaHistorico = _servico.CarregarHistoricoPorDataEReferencia(pVeiculo, pDe.Add(-(veiculo.Empresa.SinoticoDetalhesTempo.Value)), pAte, veiculo.Empresa.SinoticoDetalhesTempo.Value, pDe);
            IEnumerable<LinhaTerminal> terminais = _servico.CarregarTerminaisPorFCV(fcv);

            if (listaHistorico != null && listaHistorico.Count > 0)
            {
                // The distance limit comes from the vehicle's company, but the helper receives the
                // logged-in user's company.
                var extraDistancia = veiculo.Empresa.SinoticoDetalhesDistancia.Value;
                var listaModel = HistoricoHelper.HistoricoEspecifico(usuarioLogado.Empresa, listaHistorico, terminais, configuracaoEnlace, pDe, pAte, extraDistancia);

                return JsonConvert.SerializeObject(listaModel, Formatting.None,
                                new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
            }
            else
                return JsonConvert.SerializeObject(new Exception(App_GlobalResources.GeralOperacao.BuscaSemRegistroEncontrado));
        }

        /// <summary>
        /// Busca por enlace com base no fcv vigente
        /// </summary>
        public string EnlaceVigente(int pFcv)
        {
            // Trip state is read from the real-time cache, not the consultation service.
            var fcvOP = _servicoTempoRealCache.CarregarFCVPorCodigo(pFcv);

            // Each step is combined with && on the previous result, so EnlaceAtual and
            // DentroTerminal are read only once fcvOP is known to be non-null. The search runs
            // only for a trip with a current link that is outside a terminal.
            var condicao = true;
            condicao &= fcvOP != null;
            condicao &= condicao && fcvOP.EnlaceAtual != null;
            condicao &= condicao && !fcvOP.DentroTerminal;

            if (condicao)
            {
                // Start falls back from realized departure to realized arrival to planned arrival.
                // For example, a link with arrival 10:05 and no departure starts at 10:05.
                var dataInicio = fcvOP.EnlaceAtual.ChegadaPrevista;
                // Without a current position the window stays open up to DateTime.MaxValue.
                var dataFim = DateTime.MaxValue;

                if (fcvOP.PosicaoAtual != null)
                    dataFim = fcvOP.PosicaoAtual.DataHora;

                // The vehicle is taken from the first vehicle-line entry of the trip.
                var linhaTabelaVeiculo = fcvOP.LinhasTabelasVeiculos.FirstOrDefault();

                if (!fcvOP.EnlaceAtual.SaidaRealizada.IsNull())
                {
                    dataInicio = fcvOP.EnlaceAtual.SaidaRealizada.Value;
                }
                else if (!fcvOP.EnlaceAtual.ChegadaRealizada.IsNull())
                {
                    dataInicio = fcvOP.EnlaceAtual.ChegadaRealizada.Value;
                }

                if (fcvOP == null || fcvOP.EnlaceAtual == null)
                    return string.Empty;
                else
                {
                    // A distance limit of 0 is passed on to the model conversion.
                    var listagem = BuscarHistoricoPorPeriodo(linhaTabelaVeiculo.CodigoVeiculo, dataInicio, dataFim, 0);

                    return JsonConvert.SerializeObject(new { Result = listagem }, Formatting.None,
                            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
                }
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Day search used by screens that expect a { Result = [...] } wrapper. Failed parses leave
        /// DateTime.MinValue, and the search uses a distance limit of -1.
        /// </summary>
        public string BuscarPorDia(
            string pDia,
            string pHoraIni,
            string pHoraFim,
            int pVeiculo)
        {
            string horaDeTemp = pDia + " " + pHoraIni;
            acao = "Parse data 'de'";
            DateTime horaDe;
            DateTime.TryParse(horaDeTemp, out horaDe);

            horaDeTemp = pDia + " " + pHoraFim;
            acao = "Parse data 'ate'";
            DateTime horaAte;
            DateTime.TryParse(horaDeTemp, out horaAte);

            var listagem = BuscarHistoricoPorPeriodo(pVeiculo, horaDe, horaAte, -1);

            return JsonConvert.SerializeObject(new { Result = listagem }, Formatting.None,
                            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
        }

        /// <summary>
        /// Same as BuscarPorDia but with separate start and end dates.
        /// </summary>
        public string BuscarPorPeriodo(
            string pDataIni,
            string pDataFim,
            string pHoraIni,
            string pHoraFim,
            int pVeiculo)
        {
            string horaDeTemp = pDataIni + " " + pHoraIni;
            acao = "Parse data 'de'";
            DateTime horaDe;
            DateTime.TryParse(horaDeTemp, out horaDe);

            horaDeTemp = pDataFim + " " + pHoraFim;
            acao = "Parse data 'ate'";
            DateTime horaAte;
            DateTime.TryParse(horaDeTemp, out horaAte);

            var listagem = BuscarHistoricoPorPeriodo(pVeiculo, horaDe, horaAte, -1);

            return JsonConvert.SerializeObject(new { Result = listagem }, Formatting.None,
                            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
        }

        /// <summary>
        /// Loads history with the given extra time and the start doubling as the reference date,
        /// then converts it with the given distance limit. Used by the trip-context actions and
        /// Buscar.
        /// </summary>
        private List<HistoricoModel> BuscarPorPeriodo_Historico(int pVeiculo, DateTime pDe, DateTime pAte, double pDistanciaLimite, TimeSpan extraTempo)
        {
            var listaHistorico = _servico.CarregarHistoricoPorDataEReferencia(pVeiculo, pDe, pAte, extraTempo, pDe);
            return listaHistorico.processaListaHistorico2Model(pDistanciaLimite);
        }

        /// <summary>
        /// Context of a trip's current link: from the realized departure of the current link to the
        /// planned arrival of the next link. The distance limit and extra time come from the
        /// logged-in user's company.
        /// </summary>
        public string ContextoPorFcv(int pFcv, int terminalInicial, int terminalFinal)
        {
            // Two sources are used: the consultation service supplies the trip's vehicle lines,
            // and the cache supplies link times.
            var fcvOP = _servico.CarregarFcv(pFcv, false);
            var fcv = _servicoTempoRealCache.CarregarFCVPorCodigo(pFcv);

            if (fcv == null || fcv.EnlaceAtual == null)
                return string.Empty;
            else
            {
                // Value requires a realized departure on the current link; without one this throws
                // InvalidOperationException.
                var dataInicio = fcv.EnlaceAtual.SaidaRealizada.Value;
                var dataFim = fcv.ProximoEnlace.ChegadaPrevista;

                var linhaTabelaVeiculo = fcvOP.LinhasTabelasVeiculos.FirstOrDefault();

                var usuarioLogado = System.Web.Security.Membership.GetUser() as UsuarioMembership;
                var pDistanciaLimite = usuarioLogado.Empresa.SinoticoDetalhesDistancia.Value;

                var pDe = dataInicio;
                var pAte = dataFim;

                var listagem = BuscarPorPeriodo_Historico(linhaTabelaVeiculo.CodigoVeiculo, pDe, pAte, pDistanciaLimite, usuarioLogado.Empresa.SinoticoDetalhesTempo.Value);

                return JsonConvert.SerializeObject(new { Result = listagem }, Formatting.None,
                            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
            }
        }

        /// <summary>
        /// Same as ContextoPorFcv, except the company's extra time falls back to TimeSpan.Zero
        /// through GetValueOrDefault instead of requiring a value.
        /// </summary>
        public string ContextoPorFcvTerminal(int pFcv, int terminalInicial, int terminalFinal)
        {
            var fcvOP = _servico.CarregarFcv(pFcv, false);
            var fcv = _servicoTempoRealCache.CarregarFCVPorCodigo(pFcv);

            if (fcv == null || fcv.EnlaceAtual == null)
                return string.Empty;
            else
            {
                var dataInicio = fcv.EnlaceAtual.SaidaRealizada.Value;
                var dataFim = fcv.ProximoEnlace.ChegadaPrevista;

                var linhaTabelaVeiculo = fcvOP.LinhasTabelasVeiculos.FirstOrDefault();

                var usuarioLogado = System.Web.Security.Membership.GetUser() as UsuarioMembership;
                var pDistanciaLimite = usuarioLogado.Empresa.SinoticoDetalhesDistancia.Value;

                var pDe = dataInicio;
                var pAte = dataFim;

                var listagem = BuscarPorPeriodo_Historico(linhaTabelaVeiculo.CodigoVeiculo, pDe, pAte, pDistanciaLimite, usuarioLogado.Empresa.SinoticoDetalhesTempo.GetValueOrDefault());

                return JsonConvert.SerializeObject(new { Result = listagem }, Formatting.None,
                            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
            }
        }

        /// <summary>
        /// Free period search for a vehicle, with a distance limit of -1 and zero extra time.
        /// </summary>
        public string Buscar(
            int codigoVeiculo,
            string pDataIni,
            string pDataFim,
            string pHoraIni,
            string pHoraFim)
        {
            string horaDeTemp = pDataIni + " " + pHoraIni;
            acao = "Parse data 'de'";
            DateTime horaDe;
            DateTime.TryParse(horaDeTemp, out horaDe);

            horaDeTemp = pDataFim + " " + pHoraFim;
            acao = "Parse data 'ate'";
            DateTime horaAte;
            DateTime.TryParse(horaDeTemp, out horaAte);

            var listagem = this.BuscarPorPeriodo_Historico(codigoVeiculo, horaDe, horaAte, -1, default(System.TimeSpan));

            return JsonConvert.SerializeObject(new { Result = listagem }, Formatting.None,
                            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
        }

        /// <summary>
        /// Returns the raw HistoricoDE records of the window without model conversion. The DateTime
        /// arguments come from model binding.
        /// </summary>
        public string HistoricoItinerario(int codigoVeiculo, DateTime dtDe, DateTime dtAte)
        {
            IEnumerable<HistoricoDE> listagem = _servico.CarregarHistoricoContextoFcv(codigoVeiculo, dtDe, dtAte);

            return JsonConvert.SerializeObject(listagem, Formatting.None,
                            new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });
        }

        /// <summary>
        /// Shared by EnlaceVigente, BuscarPorDia and BuscarPorPeriodo. Records are ordered by
        /// Codigo, not DataHora, before conversion, and an empty or null result gives an empty list
        /// rather than null.
        /// </summary>
        private List<HistoricoModel> BuscarHistoricoPorPeriodo(int codigoVeiculo, DateTime dtDe, DateTime dtAte, double pDistanciaLimite)
        {
            var listagemHistoricos = _servico.CarregarHistoricoContextoFcv(codigoVeiculo, dtDe, dtAte);
            var listModel = new List<HistoricoModel>();
            if (listagemHistoricos != null && listagemHistoricos.Any())
                listModel = listagemHistoricos.OrderBy(h => h.Codigo).ToList().processaListaHistorico2Model(pDistanciaLimite);

            return listModel;
        }

        /// <summary>
        /// History around one terminal of a trip. Returns null when nothing is found, unlike the
        /// other actions, which return an empty string or an error JSON.
        /// </summary>
        public string BuscarHistoricoTerminal(int codigoVeiculo, int codigoFcv, int codigoTerminal, string configuracao)
        {
            ConfiguracaoEnlace confEnlace = null;

            if (configuracao != null)
                confEnlace = configuracao.JsonToObject<ConfiguracaoEnlace>();

            // If the terminal is missing or was never reached, both ends stay at the current time,
            // because the helper below leaves them unchanged.
            DateTime dateStart = DateTime.Now;
            DateTime dateEnd = DateTime.Now;

            bool primeiroTerminal = false;
            bool ultimoTerminal = false;
            bool regraEnlaceVigente = false;

            GetDatasValidasContextoTerminal(codigoFcv, codigoTerminal, ref dateStart, ref dateEnd, ref primeiroTerminal,
                ref ultimoTerminal, ref regraEnlaceVigente);

            IEnumerable<HistoricoDE> historicosRastreamento;

            // When the terminal is the latest one reached and later terminals are still pending,
            // the records come from the trip's current link instead of the terminal window.
            if (regraEnlaceVigente)
            {
                IEnumerable<HistoricoDE> historicosRastreamentoEnlaceVigente = GetHistoricoContextoTerminalEnlaceVigente(codigoVeiculo, codigoFcv);

                historicosRastreamento = historicosRastreamentoEnlaceVigente;
            }
            else
                historicosRastreamento = _servico.CarregarHistoricoContextoFcv(codigoVeiculo, dateStart, dateEnd);

            // dateStart goes on as the reference start even when the records came from the current
            // link.
            if (historicosRastreamento != null && historicosRastreamento.Any())
                return MontarHistoricoTerminal(dateStart, confEnlace, historicosRastreamento);


            return null;
        }

        /// <summary>
        /// Sets the terminal window and three flags through ref. The start is the terminal's
        /// realized arrival, else its departure. The end is the next later reached terminal's
        /// realized arrival or departure, or, if there is none, the terminal's own departure, else
        /// its arrival. Example: A planned 08:00, arrived 08:05; B planned 09:00, arrived 09:10; C
        /// planned 10:00, not reached. For A the window is 08:05–09:10. For B it ends at B's own
        /// departure, and since C is pending, regraEnlaceVigente becomes true.
        /// </summary>
        private void GetDatasValidasContextoTerminal(int codigoFcv, int codigoTerminal, ref DateTime dataInicio, ref DateTime dataFim, ref bool primeiroTerminal,
            ref bool ultimoTerminal, ref bool regraEnlaceVigente)
        {
            var listaTerminaisFcv = _servico.CarregarTerminaisPorFCV(codigoFcv);

            if (listaTerminaisFcv != null && listaTerminaisFcv.Any())
            {
                var terminalAtual = listaTerminaisFcv.FirstOrDefault(r => r.Codigo.Equals(codigoTerminal));

                // A terminal not reached yet has no realized time to start from, and is treated as one
                // not found.
                if (terminalAtual != null && (terminalAtual.ChegadaRealizada ?? terminalAtual.SaidaRealizada).HasValue)
                {
                    dataInicio = terminalAtual.ChegadaRealizada ?? terminalAtual.SaidaRealizada.Value;

                    // The first terminal is the one with the earliest planned arrival. A tie in
                    // planned arrival also counts as first.
                    var primeiroTerminalFcv = listaTerminaisFcv.OrderBy(r => r.ChegadaPrevista).FirstOrDefault();

                    if (terminalAtual.ChegadaPrevista.Equals(primeiroTerminalFcv.ChegadaPrevista))
                        primeiroTerminal = true;

                    var listaTerminais = listaTerminaisFcv.OrderBy(r => r.ChegadaPrevista);

                    var terminalProximo = listaTerminais.FirstOrDefault(r => r.ChegadaPrevista > terminalAtual.ChegadaPrevista && (r.ChegadaRealizada.HasValue || r.SaidaRealizada.HasValue));

                    // With no later reached terminal the window ends at this terminal's own
                    // departure, or at its arrival when it has no departure.
                    dataFim = terminalProximo == null ? terminalAtual.SaidaRealizada ?? terminalAtual.ChegadaRealizada.Value :
                        terminalProximo.ChegadaRealizada ?? terminalProximo.SaidaRealizada.Value;

                    var ultimaChegadaPrevista = listaTerminaisFcv.Max(r => r.ChegadaPrevista);

                    var isViagemSuprimida = false;

                    // Only a terminal with later planned terminals can close the trip through
                    // suppression.
                    if (terminalAtual.ChegadaPrevista < ultimaChegadaPrevista)
                            isViagemSuprimida = this.RegraSupressaoViagem(listaTerminaisFcv, terminalAtual);

                    // The terminal is last when it has the latest planned arrival or when every
                    // later terminal is suppressed.
                    if (terminalAtual.ChegadaPrevista.Equals(ultimaChegadaPrevista) || isViagemSuprimida)
                        ultimoTerminal = true;

                    // The current-link rule is checked only for a terminal that is not last.
                    if (!ultimoTerminal)
                        regraEnlaceVigente = RegraEnlaceVigente(listaTerminaisFcv, terminalAtual);
                }
            }
        }

        /// <summary>
        /// Records are sorted by time and passed to HistoricoHelper.HistoricoAdicional with the
        /// window start, and the result is returned through ToJson rather than the serializer
        /// settings used elsewhere.
        /// </summary>
        private string MontarHistoricoTerminal(DateTime dataInicio, ConfiguracaoEnlace configuracaoEnlace, IEnumerable<HistoricoDE> historicoRastreamento)
        {
            historicoRastreamento = historicoRastreamento.OrderBy(r => r.DataHora).ToList();

            var listaHistorico = HistoricoHelper.HistoricoAdicional(historicoRastreamento.ToList(), configuracaoEnlace, dataInicio);

            return listaHistorico.ToJson();
        }

        /// <summary>
        /// True only when every later terminal has at least one arrival flag set (planning break,
        /// annulled or suppressed) and also at least one departure flag set. The first later
        /// terminal missing either side makes it false.
        /// </summary>
        private bool RegraSupressaoViagem(IEnumerable<LinhaTerminal> terminais, LinhaTerminal terminalAtual)
        {
            foreach (var t in terminais.Where(r => r.ChegadaPrevista > terminalAtual.ChegadaPrevista))
                if (!(t.ChegadaQuebraPlanejamento.ToBool() || t.ChegadaAnulada.ToBool() ||
                    t.ChegadaSuprimida.ToBool()) || !(t.SaidaQuebraPlanejamento.ToBool() ||
                    t.SaidaAnulada.ToBool() || t.SaidaSuprimida.ToBool()))
                    return false;

            return true;
        }

        /// <summary>
        /// True when no terminal after the current one, in planned-arrival order, has a realized
        /// arrival or departure. If IndexOf does not find the terminal it returns -1, so the scan
        /// starts at index 0 and covers the whole list.
        /// </summary>
        private bool RegraEnlaceVigente(IEnumerable<LinhaTerminal> terminais, LinhaTerminal terminalAtual)
        {
            var listaTerminaisOrdenada = terminais.OrderBy(r => r.ChegadaPrevista).ToList();

            var indexTerminalAtual = listaTerminaisOrdenada.IndexOf(terminalAtual) + 1;

            for (var indexTerminal = indexTerminalAtual; indexTerminal <= listaTerminaisOrdenada.Count - 1; indexTerminal++)
            {
                var terminal = listaTerminaisOrdenada[indexTerminal];

                if (terminal.ChegadaRealizada.HasValue || terminal.SaidaRealizada.HasValue)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Records for the trip's current link, using the same cache conditions and start fallback
        /// as EnlaceVigente. Returns an empty list when the trip is absent, has no current link or
        /// is inside a terminal.
        /// </summary>
        private List<HistoricoDE> GetHistoricoContextoTerminalEnlaceVigente(int codigoVeiculo, int codigoFCV)
        {
            var listaHistoricos = new List<HistoricoDE>();

            var fcvOP = _servicoTempoRealCache.CarregarFCVPorCodigo(codigoFCV);

            var cond = true;
            cond &= fcvOP != null;
            cond &= cond && fcvOP.EnlaceAtual != null;
            cond &= cond && !fcvOP.DentroTerminal;

            if (cond)
            {
                var dataInicio = fcvOP.EnlaceAtual.ChegadaPrevista;
                var dataFim = DateTime.MaxValue;

                if (fcvOP.PosicaoAtual != null)
                    dataFim = fcvOP.PosicaoAtual.DataHora;

                if (!fcvOP.EnlaceAtual.SaidaRealizada.IsNull())
                    dataInicio = fcvOP.EnlaceAtual.SaidaRealizada.Value;
                else if (!fcvOP.EnlaceAtual.ChegadaRealizada.IsNull())
                    dataInicio = fcvOP.EnlaceAtual.ChegadaRealizada.Value;

                // First adds the additional records the service returns for ApartirData at the
                // start date, limited by the configured minimum count and hour interval. It then
                // adds the window's own records, without sorting the two sets together;
                // MontarHistoricoTerminal sorts them later.
                listaHistoricos.AddRange(_servico.CarregarHistoricoAdicional(codigoVeiculo, dataInicio,
                    Dominio.Operacao.Enumeradores.CondicaoBuscaHistorico.ApartirData, Configuracoes.QuantidadeMinima, Configuracoes.IntevaloHorasPontosHistorico));

                listaHistoricos.AddRange(_servico.CarregarHistoricoContextoFcv(codigoVeiculo, dataInicio, dataFim));
            }

            return listaHistoricos;
        }
    }
}
