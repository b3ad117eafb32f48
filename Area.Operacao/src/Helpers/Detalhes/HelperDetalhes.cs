/*
 * Turns alarm, terminal and GPS history data into the text, flags and view models shown in an
 * alarm details panel. Small switch helpers decide, for each alarm type, what to fetch or show.
 * The history converters walk HistoricoDE lists in order and compute, for each row, the segment
 * distance and duration, stop durations and door open/close pairing, plus early/late status
 * against planned times when a link configuration is given. Rotogram and convoy routines cut the
 * history into the stretches relevant to an alarm. Several formatters render time differences as
 * h/m/s strings with early or late labels, and all members are static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura;
using Area.Operacao.App_GlobalResources;
using Area.Operacao.Models;
using Contexto.Operacao.Entidades;
using Dominio.Comum.Enumeradores;
using Dominio.Operacao.Contratos;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using Dominio.Comum.Utils;
namespace Area.Operacao.Helpers.Detalhes
{
    using Detalhes = Area.Operacao.App_GlobalResources.Detalhes;

    /// <summary>
    /// Only static members; methods read their inputs and return bools, strings, new model lists or
    /// anonymous objects, keeping nothing between calls.
    /// </summary>
    public class HelperDetalhes
    {
        /// <summary>
        /// Early/late labels captured once when the class is first initialised;
        /// processaFormatoPadraoDiffHoras uses these copies, while Situacao, DiffDuasDatas and
        /// processaListaHistorico2Model read the resource properties on each call.
        /// </summary>
        private static string AbrvAdiantado = Detalhes.LabelAdiantado;
        private static string AbrvAtrasado = Detalhes.LabelAtrasado;

        /// <summary>
        /// Maximum number of rows after a door-opening row within which a door-closing row is still
        /// paired with it; with 5, an opening at index 10 can be closed by rows 10 to 15.
        /// </summary>
        public static readonly int QUANTIDADE_ENTRE_PONTOS_ABERTURA_FECHAMENTO = 5;

        /// <summary>
        /// Valida tipos de alarme em que é buscado e apresentado enlace
        /// </summary>
        /// <param name="tipoAlarme"></param>
        /// <returns></returns>
        public static bool DeveBuscarEnlace(TiposAlarme tipoAlarme)
        {
            // Only these five alarm types return true; any other enum value falls through to
            // false.
            switch (tipoAlarme)
            {
                case TiposAlarme.QuebraSequencia:
                case TiposAlarme.QuebraItinerario:
                case TiposAlarme.QuebraPlanejamento:
                case TiposAlarme.SupressaoViagem:
                case TiposAlarme.FormacaoComboio:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Valida quais informações de Terminal podem ser exibidas
        /// </summary>
        /// <param name="tipoAlarme"></param>
        /// <returns></returns>
        public static bool ExibirTerminalOcorrencia(TiposAlarme tipoAlarme)
        {
            // Inverted default: true for every type except itinerary breaks and convoy formation.
            switch (tipoAlarme)
            {
                case TiposAlarme.QuebraItinerario:
                case TiposAlarme.FormacaoComboio:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Valida se o histórico deve ser plotado com destaque
        /// </summary>
        /// <param name="tipoAlarme"></param>
        /// <returns></returns>
        public static bool PlotarHighlightHistorico(int tipoAlarme)
        {
            // Takes the raw numeric code, so values outside the enum also reach the default and
            // return true.
            switch (tipoAlarme)
            {
                case (int)TiposAlarme.QuebraSequencia:
                case (int)TiposAlarme.QuebraPlanejamento:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Identifica os templates para carregar a segunda aba de acordo com o tipo do alarme
        /// </summary>
        /// <param name="tipoAlarme"></param>
        /// <returns></returns>
        public static bool IdentificaTemplateAlarme(TiposAlarme tipoAlarme)
        {
            // Groups the arrival/departure timing alarms with trip suppression; the bool only
            // tells which of two template sets applies.
            switch (tipoAlarme)
            {
                case TiposAlarme.ChegadaAdiantada:
                case TiposAlarme.ChegadaAtrasada:
                case TiposAlarme.SaidaAdiantada:
                case TiposAlarme.SaidaAtrasada:
                case TiposAlarme.SupressaoViagem:
                    return true;
                default: return false;
            }
        }

        /// <summary>
        /// Compares the raw code with the itinerary-break value; no other alarm type returns true.
        /// </summary>
        public static bool InformarAfastamento(int tipoAlarme)
        {
            return tipoAlarme == (int)TiposAlarme.QuebraItinerario;
        }

        #region processaListaHistorico
        /// <summary>
        /// Converts history rows in list order into view models. The loop remembers the most recent
        /// door-opening row and its index and passes both to ConverterDEParaModel, which may stamp
        /// the closing time onto that earlier model. The reference is updated after the conversion,
        /// so a row is compared with the previous opening, not with itself. The opening reference
        /// is only replaced by a newer opening and is not cleared after a close.
        /// </summary>
        public static List<HistoricoModel> converterParaHistoricoModel(List<Dominio.Operacao.ObjetoValor.HistoricoDE> historico)
        {
            List<HistoricoModel> nHistorico = new List<HistoricoModel>();
            HistoricoModel ultimaAberturaPorta = null;
            int aberturaPortaI = 0;
            for (int i = 0; i < historico.Count; i++)
            {
                HistoricoModel model = ConverterDEParaModel(historico[i], historico, i, ultimaAberturaPorta, aberturaPortaI);
                if (model.AbriuPorta)
                {
                    ultimaAberturaPorta = model;
                    aberturaPortaI = i;
                }
                nHistorico.Add(model);
            }
            return nHistorico;
        }

        /// <summary>
        /// Pairs two histories by position: row i of historico with row i of historicoComboio, so
        /// the second list must have at least as many rows as the first. Each model carries the gap
        /// between the two vehicles at that index rather than between consecutive points.
        /// </summary>
        public static List<HistoricoModel> converterParaHistoricoModelComboio(List<Dominio.Operacao.ObjetoValor.HistoricoDE> historico, List<Dominio.Operacao.ObjetoValor.HistoricoDE> historicoComboio)
        {
            List<HistoricoModel> nHistorico = new List<HistoricoModel>();

            for (int i = 0; i < historico.Count; i++)
            {
                HistoricoModel model = ConverterDEParaModelComboio(historico[i], historicoComboio[i], i);
                nHistorico.Add(model);
            }
            return nHistorico;
        }

        /// <summary>
        /// Builds a model for one pair of samples; Parado is always false, the door flags stay
        /// unset and the parameter i is not read.
        /// </summary>
        private static HistoricoModel ConverterDEParaModelComboio(HistoricoDE historico, HistoricoDE historicoComboio, int i)
        {
            HistoricoModel model = new HistoricoModel
            {
                Ponto = historico.Posicao,
                DataHora = historico.DataHora.Value.ToString(),
                Velocidade = historico.Velocidade.Value,
                Parado = false,
                Trecho = new Trecho()
            };

            // Here Trecho.Distancia is the distance between the two vehicles' positions, not a
            // step along one vehicle's path.
            model.Trecho.Distancia = DistanciaGPS.LeiCosenos(historico.Posicao, historicoComboio.Posicao);
            //arredondando a distancia para evitar numeros em notação  E-50
            model.Trecho.Distancia = Math.Round(model.Trecho.Distancia, 2);
            // Absolute time gap between the two samples, so the argument order does not matter;
            // 10:00:05 and 10:00:02 give 3000 ms either way.
            var duracao = historico.DataHora.Value > historicoComboio.DataHora.Value ? historico.DataHora.Value - historicoComboio.DataHora.Value : historicoComboio.DataHora.Value - historico.DataHora.Value;
            model.Trecho.Duracao = duracao.TotalMilliseconds;

            return model;
        }
        /// <summary>
        /// Builds one display row. Flags come from "T" strings; null, blank or any other value
        /// means false. A closing row at most QUANTIDADE_ENTRE_PONTOS_ABERTURA_FECHAMENTO rows
        /// after the last opening writes its DataHora into that opening model's DataHoraFechamento:
        /// with an opening at row 4, a close at row 8 qualifies and one at row 10 does not. The
        /// row's own DataHora uses DateTime's default ToString, while stop start/end use "dd/MM
        /// HH:mm:ss".
        /// </summary>
        private static HistoricoModel ConverterDEParaModel(HistoricoDE historicoDE, List<Dominio.Operacao.ObjetoValor.HistoricoDE> historico, int i, HistoricoModel ultimaAberturaPorta, int aberturaPortaI)
        {
            HistoricoModel model = new HistoricoModel
            {
                Ponto = historicoDE.Posicao,
                DataHora = historicoDE.DataHora.Value.ToString(),
                Velocidade = historicoDE.Velocidade.Value,
                Parado = !string.IsNullOrWhiteSpace(historicoDE.Parado) && historicoDE.Parado.Equals("T"),
                AbriuPorta = !string.IsNullOrWhiteSpace(historicoDE.AbriuPorta) && historicoDE.AbriuPorta.Equals("T"),
                FechouPorta = !string.IsNullOrWhiteSpace(historicoDE.FechouPorta) && historicoDE.FechouPorta.Equals("T")
            };

            //verificação se é possivel calcular o tempo da porta aberta
            if (model.FechouPorta && i >= aberturaPortaI && i <= aberturaPortaI + QUANTIDADE_ENTRE_PONTOS_ABERTURA_FECHAMENTO &&
                ultimaAberturaPorta != null)
                ultimaAberturaPorta.DataHoraFechamento = model.DataHora;

            //processa informações de paradas maiores que zero
            if (model.Parado)
            {
                // A stopped row is timed against the next row: 10:00:00 followed by 10:02:30 gives
                // "2m30s" and the next row's time as the end. The last row has no successor, so it
                // is timed against itself, giving "0s" and its own time as the end.
                if (i + 1 < historico.Count)
                {
                    model.TempoParado = ProcessaInfoPontoParado(historico[i], historico[i + 1]);
                    model.DataHoraFim = historico[i + 1].DataHora.Value.ToString("dd/MM HH:mm:ss");
                }
                else if (model.Parado)
                {
                    model.TempoParado = ProcessaInfoPontoParado(historico[i], historico[i]);
                    model.DataHoraFim = historico[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                }

                model.DataHoraInicio = historico[i].DataHora.Value.ToString("dd/MM HH:mm:ss");

            }

            if (i > 0)
            {
                // The segment runs from the previous row to this one. The distance is rounded to
                // two decimals and the duration is current minus previous in milliseconds, which
                // is negative if the rows are not in ascending time order.
                model.Trecho = new Trecho();
                model.Trecho.Distancia = DistanciaGPS.LeiCosenos(historico[i - 1].Posicao, historico[i].Posicao);
                //arredondando a distancia para evitar numeros em notação  E-50
                model.Trecho.Distancia = Math.Round(model.Trecho.Distancia, 2);
                var duracao = historico[i].DataHora.Value - historico[i - 1].DataHora.Value;
                model.Trecho.Duracao = duracao.TotalMilliseconds;
            }
            else
            {
                // Row 0 has no predecessor, so it gets a zero-length, zero-duration segment.
                model.Trecho = new Trecho();
                model.Trecho.Distancia = 0.0;
                model.Trecho.Duracao = 0.0;
            }
            return model;
        }
        #endregion processaListaHistorico

        #region Metodos usados na montagem dos detalhes do alarme

        /// <summary>
        /// Fixed Portuguese display names, not taken from resources; any value not listed yields
        /// the fallback text below.
        /// </summary>
        public static string NomeTipoAlarme(TiposAlarme tipo)
        {
            switch (tipo)
            {
                case TiposAlarme.QuebraSequencia:
                    return "Quebra de Sequência";
                case TiposAlarme.QuebraItinerario:
                    return "Quebra de Itinerário";
                case TiposAlarme.ChegadaAdiantada:
                    return "Chegada Adiantada";
                case TiposAlarme.ChegadaAtrasada:
                    return "Chegada Atrasada";
                case TiposAlarme.SaidaAdiantada:
                    return "Saída Adiantada";
                case TiposAlarme.SaidaAtrasada:
                    return "Saída Atrasada";
                case TiposAlarme.FormacaoComboio:
                    return "Formação de Comboio";
                case TiposAlarme.SupressaoViagem:
                    return "Supressao de Viagem";
                case TiposAlarme.QuebraPlanejamento:
                    return "Quebra de Planejamento";
                case TiposAlarme.RotogramaExcessoVelocidadeChuva:
                    return "Rotograma Excesso Velocidade com Chuva";
                case TiposAlarme.RotogramaExcessoVelocidadeSemChuva:
                    return "Rotograma Excesso Velocidade sem Chuva";
                case TiposAlarme.RotogramaParadaIndevida:
                    return "Rotograma Parada Indevida";
                case TiposAlarme.RotogramaRestricaoHorario:
                    return "Rotograma Restrição de Horário";
                case TiposAlarme.Comboio:
                    return "Comboio";
                case TiposAlarme.SaidaNaoRealizada:
                    return "Saída não Realizada";
            }
            return "Tipo Não Implementado!";
        }

        /// <summary>
        /// Formats planned and realised times with an optional "Prevista / realizada: " prefix;
        /// 08:00:00 and 08:03:10 with a title give "Prevista / realizada: 08:00:00  / 08:03:10 ".
        /// Each time format ends in a space, hence the double space before the slash and the
        /// trailing space. horaFinal is read through .Value, so callers pass it only when set, as
        /// processaInformacaoAdicional does.
        /// </summary>
        public static string ProcessaFormatoPadraoDiffHoras(DateTime horaInicial, DateTime? horaFinal, bool addTitle)
        {
            //Prevista / Realizada
            string retorno = string.Empty;

            retorno += addTitle ? "Prevista / realizada: " : string.Empty;

            retorno += String.Format("{0:HH:mm:ss} ", horaInicial);
            retorno += " / ";
            retorno += String.Format("{0:HH:mm:ss} ", horaFinal.Value);

            return retorno;
        }

        /// <summary>
        /// Retorna info no seguinte formato: (prepend - [HH:mm:ss] - append.) e se ouver hora devolve a diferença do parametro horaInicial para horaFinal
        /// </summary>
        /// <param name="horaInicial"></param>
        /// <param name="horaFinal"></param>
        /// <param name="prependText"></param>
        /// <param name="appendText"></param>
        /// <returns></returns>
        public static string processaFormatoPadraoDiffHoras(DateTime horaInicial, DateTime? horaFinal, string prependText, string appendText)
        {
            string resultado = string.Empty;

            if (horaFinal.HasValue)
            {
                // The difference is horaInicial minus horaFinal. With planned 10:00:00 and
                // realised 10:05:30 it is -5m30s: Hours is 0, so the text is "5m30s". TotalMinutes
                // of -5.5 rounds to -6, giving the late label and the result "(5m30s <late
                // label>)" with empty prepend and append.
                TimeSpan diferenca = horaInicial - horaFinal.Value;
                int diferencaMinutos = (int)Math.Round(diferenca.TotalMinutes, 0);

                // Each component is turned positive on its own. Only the hours component is
                // checked, so whole days never appear and a gap under an hour omits the h part.
                if (diferenca.Hours != 0)
                {
                    resultado += string.Format("{0}h{1}m{2}s", diferenca.Hours > 0 ? diferenca.Hours : diferenca.Hours * -1, diferenca.Minutes > 0 ? diferenca.Minutes : diferenca.Minutes * -1, diferenca.Seconds > 0 ? diferenca.Seconds : diferenca.Seconds * -1);
                }
                else
                    resultado += string.Format("{0}m{1}s", diferenca.Minutes > 0 ? diferenca.Minutes : diferenca.Minutes * -1, diferenca.Seconds > 0 ? diferenca.Seconds : diferenca.Seconds * -1);

                // The label follows the rounded total minutes, so a gap of 30 seconds or less gets
                // no label even though its seconds are printed; 0.5 rounds to 0 because Math.Round
                // defaults to half-to-even.
                resultado += diferencaMinutos < 0 ? " " + AbrvAtrasado : diferencaMinutos > 0 ? " " + AbrvAdiantado : "";
            }

            // Without horaFinal only the prepend and append texts appear, e.g. "()" when both are
            // empty.
            return String.Format("({0}{1}{2})", prependText, resultado, appendText);
        }

        /// <summary>
        /// Distance from ponto to the segment between pontoReta1 and pontoReta2. The projection
        /// treats raw longitude/latitude as plane coordinates, and u is the projection's position
        /// along the segment: 0 at pontoReta1, 1 at pontoReta2. A segment from lon 0 to lon 2 at
        /// lat 0 with ponto at lon 1, lat 1 gives u = 2/4 = 0.5 and nearest point lon 1, lat 0.
        /// Only that final distance goes through DistanciaGPS.LeiCosenos.
        /// </summary>
        public static double DistanciaPontoReta(Posicao ponto, Posicao pontoReta1, Posicao pontoReta2)
        {
            double longDelta = pontoReta2.Longitude - pontoReta1.Longitude;
            double latDelta = pontoReta2.Latitude - pontoReta1.Latitude;

            double u = (ponto.Longitude - pontoReta1.Longitude) * longDelta;
            u += (ponto.Latitude - pontoReta1.Latitude) * latDelta;

            double denom = longDelta * longDelta + latDelta * latDelta;

            // A zero-length segment has denom 0; u is forced to -1 so the distance to pontoReta1
            // is returned instead of dividing by zero.
            if (denom > 0.0)
                u = u / denom;
            else
                u = -1.0;

            // Projections falling before the start or past the end are clamped to the nearer
            // endpoint.
            if (u < 0.0)
                return DistanciaPontosGPS(ponto, pontoReta1);
            else if (u > 1.0)
                return DistanciaPontosGPS(ponto, pontoReta2);
            else
            {
                Posicao pontoPerto = new Posicao()
                {
                    Longitude = pontoReta1.Longitude + u * longDelta,
                    Latitude = pontoReta1.Latitude + u * latDelta
                };
                return DistanciaPontosGPS(ponto, pontoPerto);
            }
        }

        /// <summary>
        /// Point-to-point distance used by the segment, rotogram and convoy routines here; it only
        /// forwards to DistanciaGPS.LeiCosenos.
        /// </summary>
        private static double DistanciaPontosGPS(Posicao ponto1, Posicao ponto2)
        {
            return DistanciaGPS.LeiCosenos(ponto1, ponto2);
        }

        /// <summary>
        /// Builds the "Afastamento" HTML fragment from the smallest distance between the alarm
        /// position and any segment of the first enlace's itinerary. Above 1000 the value is
        /// divided by 1000 and shown in km: 1534.567 becomes "1,53 km" after the "." to ","
        /// replacement, and 850.2 stays "850,20 m".
        /// </summary>
        public static string GerarInformacaoAfastamento(VeiculoAlarme alarme, List<LinhaEnlace> enlaces)
        {
            double dist = 0f;
            double distMin = double.MaxValue;
            if (enlaces.Any())
            {
                var enlacesItinerarios = enlaces.First().LinhasEnlacesItinerarios.ToList();

                // Segments are formed by index, so the order of LinhasEnlacesItinerarios defines
                // the path; n points give n-1 segments.
                for (int i = 0; i < enlacesItinerarios.Count - 1; i++)
                {
                    var ponto = enlacesItinerarios[i];
                    var ponto2 = enlacesItinerarios[i + 1];

                    dist = DistanciaPontoReta(new Posicao(alarme.Latitude.Value, alarme.Longitude.Value), new Posicao(ponto.Latitude.Value, ponto.Longitude.Value), new Posicao(ponto2.Latitude.Value, ponto2.Longitude.Value));
                    if (dist < distMin)
                        distMin = dist;
                }
            }

            string distanciaUM = "m";
            if (distMin > 1000)
            {
                distMin = distMin / 1000;
                distanciaUM = "km";
            }

            return "<br/>Afastamento: <b>" + string.Format("{0:0.00} {1}", distMin, distanciaUM).Replace(".",",") + "</b>";
        }

        /// <summary>
        /// Monta o texto das informações do alarme para o painel de detalhes: terminal da
        /// ocorrência, data, velocidade atingida e, nos alarmes de rotograma, a velocidade máxima
        /// da via e o itinerário de origem/destino.
        /// </summary>
        public static string MontaInformacoesAlarme(VeiculoAlarme alarme, LinhaTerminal terminal, int? itinerarioOrigemDestino = null, int? velocidadeVia = null)
        {
            // Each line is added only when its value is present, in the fixed order terminal,
            // date, speed, road limit, link, so absent values leave no empty line.
            var informacoes = new List<string>();

            if (terminal != null)
                informacoes.Add(string.Format("{0}: <b>{1}</b>", Detalhes.LabelTerminalOcorrencia, terminal.DescricaoTerminal));
            if (alarme.DataHoraAlarme.HasValue)
                informacoes.Add(string.Format("{0}: <b>{1:dd/MM/yyyy HH:mm:ss}</b>", Detalhes.LabelData, alarme.DataHoraAlarme.Value));
            if (alarme.Velocidade.HasValue)
                informacoes.Add(string.Format("{0}: <b>{1} km/h</b>", Detalhes.LabelVelocidade, alarme.Velocidade.Value));
            if (velocidadeVia.HasValue)
                informacoes.Add(string.Format("{0}: <b>{1} km/h</b>", Detalhes.LabelMobileVelMaxima, velocidadeVia.Value));
            if (itinerarioOrigemDestino.HasValue)
                informacoes.Add(string.Format("{0}: <b>{1}</b>", Detalhes.LabelEnlace, itinerarioOrigemDestino.Value));

            // Joined with HTML line breaks; if nothing was present the result is an empty string.
            return string.Join("<br/>", informacoes);
        }

        /// <summary>
        /// Processa pontos de parada e retorna o tempo decorrido entre dois pontos
        /// </summary>
        /// <param name="ponto"></param>
        /// <param name="proximoPonto"></param>
        /// <returns></returns>
        public static string ProcessaInfoPontoParado(HistoricoDE ponto, HistoricoDE proximoPonto)
        {
            HistoricoDE t1 = ponto;
            HistoricoDE t2 = proximoPonto;

            // Orders the two samples by time so the difference is never negative; the swap
            // reassigns only the local variables, using GetCopy results.
            if (t1.DataHora.Value > t2.DataHora.Value)
            {
                var tempHistoricoDE = t2.GetCopy();
                t2 = t1.GetCopy();
                t1 = tempHistoricoDE.GetCopy();
            }

            string retorno = "";

            var ts = t2.DataHora.Value.Subtract(t1.DataHora.Value);
            // Formats by the largest non-zero unit: 3700 s gives "1h1m40s", 75 s gives "1m15s" and
            // 42 s gives "42s". Only the Hours component is checked, so whole days are not
            // printed; equal timestamps give "0s".
            if (ts.Hours != 0)
            {
                retorno = string.Format("{0}h{1}m{2}s", ts.Hours, ts.Minutes, ts.Seconds);
            }
            else if (ts.Minutes > 0)
            {
                retorno = string.Format("{0}m{1}s", ts.Minutes, ts.Seconds);
            }
            else
                retorno = string.Format("{0}s", ts.Seconds);

            return retorno;
        }

        /// <summary>
        /// Classifies a timestamp against the link's planned arrival (isChegada) or departure.
        /// valor is planned minus actual in milliseconds: zero or more is early, negative is late.
        /// foraPadrao is set when the magnitude exceeds the matching tolerance. Returns an
        /// anonymous object with the situacao text and foraPadrao. With no configuration valor
        /// stays 0, giving "00s " with no label and foraPadrao false.
        /// </summary>
        public static dynamic Situacao(ConfiguracaoEnlace configuracaoEnlace, DateTime data, bool isChegada)
        {
            double valor = 0f;
            bool foraPadrao = false;
            string situacao = string.Empty;

            if (configuracaoEnlace != null)
            {
                if (isChegada)
                {
                    // Planned arrival 10:00:00 and data 09:59:30 give valor 30000, early; it is
                    // outside the standard only if ToleranciaChegadaAdiantada is below 30000, the
                    // tolerance being compared directly with milliseconds.
                    valor = (configuracaoEnlace.DataReferenciaChegada - data).TotalMilliseconds;
                    if (valor >= 0)
                    {
                        foraPadrao = valor > configuracaoEnlace.ToleranciaChegadaAdiantada;
                        situacao = Detalhes.LabelAdiantado;
                    }
                    else
                    {
                        foraPadrao = -valor > configuracaoEnlace.ToleranciaChegadaAtrasada;
                        situacao = Detalhes.LabelAtrasado;
                    }
                }
                else
                {
                    valor = (configuracaoEnlace.DataReferenciaSaida - data).TotalMilliseconds;
                    if (valor >= 0)
                    {
                        foraPadrao = valor > configuracaoEnlace.ToleranciaSaidaAdiantada;
                        situacao = Detalhes.LabelAdiantado;
                    }
                    else
                    {
                        foraPadrao = -valor > configuracaoEnlace.ToleranciaSaidaAtrasada;
                        situacao = Detalhes.LabelAtrasado;
                    }
                }
            }

            //converte para positivo para verificar o formato da string
            if (valor < 0) { 
                valor *= -1; 
            }

            string formato;  
            // The format is chosen by magnitude: 3,725,000 ms renders as "01h02m05s" plus the
            // label, 90,000 ms as "01m30s" and 5,000 ms as "05s". The hh specifier shows only the
            // hours component, so whole days are not shown.
            if ( valor >= (60 * 60 * 1000))
            {
                formato = "{0:hh}h{0:mm}m{0:ss}s {1}";
            }
            else if ( valor >= (60 * 1000))
            {
                formato = "{0:mm}m{0:ss}s {1}";
            }
            else
                 formato = "{0:ss}s {1}";

            TimeSpan interval = TimeSpan.FromMilliseconds(valor);
            return new { situacao = string.Format(formato, interval, situacao), foraPadrao = foraPadrao };
        }

        /// <summary>
        /// Processa o retorno do objeto de historico retornado a partir do repositorio GPS e conservte para HistoricoModel que poderá ser consumido pela view.
        /// </summary>
        /// <param name="retorno"></param>
        /// <param name="tipoAlarme"></param>
        /// <param name="configuracaoEnlace"></param>
        /// <returns></returns>
        public static List<HistoricoModel> processaListaHistorico2Model(List<Dominio.Operacao.ObjetoValor.HistoricoDE> retorno, double limite, bool invertido, ConfiguracaoEnlace configuracaoEnlace, TiposAlarme? tipoAlarme = null, DateTime? chegadaPrevista = null, DateTime? saidaPrevista = null)
        {
            // Converts raw GPS rows into view models, optionally walking them in reverse
            // (invertido). distancia accumulates segment lengths, and once limite is positive and
            // exceeded the loop stops before adding the current row. abriuPorta and
            // abrioPortaIndex hold the pending door event that awaits its counterpart within
            // QUANTIDADE_ENTRE_PONTOS_ABERTURA_FECHAMENTO rows. With configuracaoEnlace each row
            // also gets an early/late Situacao against the link's planned times.
            var historicoAuxiliar = new List<HistoricoModel>();
            HistoricoModel item = null;
            double distancia = 0.0;
            HistoricoModel abriuPorta = null;//para possiblidade de pegar a data fim do estado aberto da porta
            int abrioPortaIndex = 0;
            for (int i = 0; i < retorno.Count; i++)
            {
              
                item = new HistoricoModel();

                // In forward order the first row has no predecessor and gets no Trecho. In reverse
                // order every row gets one, measured to index i + 1, and the last row falls back
                // to itself, giving distance 0 and duration 0.
                if ((i > 0 && !invertido) || invertido)
                {
                    item.Trecho = new Trecho();

                    var proxIndex = invertido ? i + 1 : i - 1;

                    if (!(proxIndex < retorno.Count)) proxIndex = i;

                    double d = DistanciaGPS.LeiCosenos(retorno[proxIndex].Posicao, retorno[i].Posicao);

                    distancia += d;
                    item.Trecho.Distancia = d;

                    // Duration is this row minus its neighbour; forward rows at 10:00:00 and
                    // 10:00:20 give 20000 ms for the second.
                    item.Trecho.Duracao = (retorno[i].DataHora.Value - retorno[proxIndex].DataHora.Value).TotalMilliseconds;

                    // The check runs after adding d, so the row that crosses the limit is dropped.
                    // With limite 500 and segments of 200, 200 and 150, rows 0 to 2 are kept and
                    // the loop stops at row 3 (cumulative 550).
                    if (limite > 0 && distancia > limite)
                    {
                        break;
                    }
                }

                item.Ponto = retorno[i].Posicao;
                item.DataHora = retorno[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                item.DataHoraCompleta = retorno[i].DataHora.Value.ToString("dd/MM/yyyy HH:mm:ss");
                item.Velocidade = retorno[i].Velocidade.Value;
                item.Situacao = string.Empty;
                item.Hodometro =
                    retorno[i].Hodometro.HasValue || retorno[i].HodometroSobra.HasValue
                        ? Convert.ToDouble(
                            (retorno[i].Hodometro.HasValue ? retorno[i].Hodometro.Value : 0)
                            + "," + (retorno[i].HodometroSobra.HasValue ? retorno[i].HodometroSobra.Value : 0).ToString().PadLeft(3, '0').Substring(0, 3)
                            )
                        : (double?)null;

                if (configuracaoEnlace != null)
                {
                    double? dif = null;
                    bool foraPadrao = false;
                    string info = string.Empty;
                    string valorLabel = "";
                    // A row is judged against arrival while its time is at or before the realised
                    // arrival reference, and against departure when at or after the realised
                    // departure reference.
                    if (configuracaoEnlace.DataReferenciaChegadaRealizada != null && retorno[i].DataHora <= configuracaoEnlace.DataReferenciaChegadaRealizada)
                    { //chegada
                        dif = (configuracaoEnlace.DataReferenciaChegada - retorno[i].DataHora.Value).TotalMilliseconds;
                        if (dif >= 0)
                        {
                            // dif is planned minus actual in milliseconds, so a positive value
                            // means early. The late branch flips the sign of dif before comparing
                            // it with the late tolerance.
                            foraPadrao = dif > configuracaoEnlace.ToleranciaChegadaAdiantada;
                            info = Detalhes.LabelAdiantado;
                        }
                        else
                        {
                            foraPadrao = -dif > configuracaoEnlace.ToleranciaChegadaAtrasada;
                            info = Detalhes.LabelAtrasado;
                        }
                        valorLabel = Detalhes.LabelChegada + " ";

                    }
                    else if (configuracaoEnlace.DataReferenciaSaidaRealizada != null && retorno[i].DataHora >= configuracaoEnlace.DataReferenciaSaidaRealizada)
                    { //realizada
                        dif = (configuracaoEnlace.DataReferenciaSaida - retorno[i].DataHora.Value).TotalMilliseconds;
                        if (dif >= 0)
                        {
                            foraPadrao = dif > configuracaoEnlace.ToleranciaSaidaAdiantada;
                            info = Detalhes.LabelAdiantado;
                        }
                        else
                        {
                            foraPadrao = -dif > configuracaoEnlace.ToleranciaSaidaAtrasada;
                            info = Detalhes.LabelAtrasado;
                        }
                        valorLabel = Detalhes.LabelSaida + " ";
                    }
                    else
                    {
                        // Rows between the realised arrival and the realised departure, or every
                        // row when both references are null, fall here and use the departure
                        // reference and tolerances.
                        dif = (configuracaoEnlace.DataReferenciaSaida - retorno[i].DataHora.Value).TotalMilliseconds;
                        if (dif >= 0)
                        {
                            foraPadrao = dif > configuracaoEnlace.ToleranciaSaidaAdiantada;
                            info = Detalhes.LabelAdiantado;
                        }
                        else
                        {
                            foraPadrao = -dif > configuracaoEnlace.ToleranciaSaidaAtrasada;
                            info = Detalhes.LabelAtrasado;
                        }
                        // outro caso, quando é rotograma, é classificado como saida mas no caso de comboio o calculo é igual a chegada
                        valorLabel = Detalhes.LabelChegada + " ";
                    }

                    // Each of the three branches sets dif, so every row gets a Situacao once a
                    // configuration exists. The sign is dropped because early/late is already in
                    // info; 90,000 ms late in the arrival branch renders as the arrival label,
                    // "01m30s" and the late label.
                    if (dif.HasValue)
                    {
                        if (dif.Value < 0) dif *= -1; 

                        string formato; 
                        if (dif.Value >= (60 * 60 * 1000))
                        {
                            formato = "{0:hh}h{0:mm}m{0:ss}s {1}";
                        }
                        else if (dif.Value >= (60 * 1000))
                        {
                            formato = "{0:mm}m{0:ss}s {1}";
                        }
                        else
                            formato = "{0:ss}s {1}";

                        TimeSpan interval = TimeSpan.FromMilliseconds(dif.Value);
                        item.Situacao = valorLabel + string.Format(formato, interval, info);
                        item.SituacaoForaPadrao = foraPadrao;
                    }
                }
                // Stop flag only; how the door flags are paired depends on the direction below.
                item.Parado = !string.IsNullOrWhiteSpace(retorno[i].Parado) && retorno[i].Parado.Equals("T");

                // Forward order: an opening row becomes the pending event, and a closing row
                // within the window writes its time into that opening's DataHoraFechamento. The
                // pending event is then cleared, so one opening pairs with one closing. A row
                // flagged both ways pairs with itself because the opening is recorded first.
                if (!invertido)
                {
                    item.AbriuPorta = !string.IsNullOrWhiteSpace(retorno[i].AbriuPorta) && retorno[i].AbriuPorta.Equals("T");
                    if (item.AbriuPorta)
                    {
                        abriuPorta = item;
                        abrioPortaIndex = i;
                    }
                    item.FechouPorta = !string.IsNullOrWhiteSpace(retorno[i].FechouPorta) && retorno[i].FechouPorta.Equals("T");
                    if (item.FechouPorta && i >= abrioPortaIndex && i <= abrioPortaIndex + QUANTIDADE_ENTRE_PONTOS_ABERTURA_FECHAMENTO && abriuPorta != null)
                    {
                        abriuPorta.DataHoraFechamento = item.DataHora;
                        abriuPorta = null;
                        abrioPortaIndex = 0;
                    }
                }
                else
                {
                    // Reverse order: closings appear before their openings, so the closing row is
                    // held as pending and the later-listed opening row copies the closing's
                    // DataHora into its own DataHoraFechamento, keeping the field on the opening
                    // row as in forward order.
                    item.FechouPorta = !string.IsNullOrWhiteSpace(retorno[i].FechouPorta) && retorno[i].FechouPorta.Equals("T");
                    if (item.FechouPorta)
                    {
                        abriuPorta = item;
                        abrioPortaIndex = i;
                    }
                    item.AbriuPorta = !string.IsNullOrWhiteSpace(retorno[i].AbriuPorta) && retorno[i].AbriuPorta.Equals("T");
                    if (item.AbriuPorta && i >= abrioPortaIndex && i <= abrioPortaIndex + QUANTIDADE_ENTRE_PONTOS_ABERTURA_FECHAMENTO && abriuPorta != null)
                    {
                        item.DataHoraFechamento = abriuPorta.DataHora;
                        abriuPorta = null;
                        abrioPortaIndex = 0;
                    }
                }

                if (item.Parado || item.AbriuPorta)
                {
                    // Stopped and door-open rows are timed against the row that follows in time: i
                    // + 1 forward, i - 1 when reversed.
                    var index = invertido ? i - 1 : i + 1;
                    // The index itself is bounds-checked in both directions, so only a row with
                    // no next sample (index -1 or past the end) falls back to itself.
                    if (index < retorno.Count && index > -1)
                    {
                        item.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[index]);
                        item.DataHoraFim = retorno[index].DataHora.Value.ToString("dd/MM HH:mm:ss");
                        // The range text puts two spaces between date and time, unlike the single
                        // space in DataHoraFim.
                        item.DataHoraIniFim = string.Format("{0:dd/MM  HH:mm:ss} a {1:dd/MM  HH:mm:ss}", retorno[i].DataHora.Value, retorno[index].DataHora.Value);
                    }
                    else
                    {
                        item.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[i]);
                        item.DataHoraFim = retorno[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                        item.DataHoraIniFim = string.Format("{0:dd/MM  HH:mm:ss} a {1:dd/MM  HH:mm:ss}", retorno[i].DataHora.Value, retorno[i].DataHora.Value);
                    }
                    item.DataHoraInicio = retorno[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                }

                historicoAuxiliar.Add(item);
            }
            return historicoAuxiliar;
        }

        /// <summary>
        /// Processa o lançamento do avaliador.
        /// Os pontos permanecem na área do alarme, iniciando em um ponto antes do mais próximo do planejado e terminando no último ponto próximo do planejado.
        /// </summary>
        /// <param name="alarmeSelecionado"></param>
        /// <param name="lstPontos"></param>
        /// <param name="iniRotograma"></param>
        /// <param name="fimRotograma"></param>
        /// <returns></returns>
        public static List<HistoricoDE> ProcessarHistoricoRotograma(VeiculoAlarme alarmeSelecionado, List<HistoricoDE> lstPontos, LinhaEnlaceItinerario iniRotograma, LinhaEnlaceItinerario fimRotograma)
        {
            // Three nearest-point searches over lstPontos: to the alarm position, to the planned
            // start and to the planned end. The first two scan forward with a strict comparison,
            // so ties keep the earliest index; the end search scans backward, so ties keep the
            // latest.
            double dist = double.MaxValue;
            int alarmeEncontrado = -1;
            int plannedEncontrado = -1;
            int finalplanEncontrado = -1;

            double distanciaAtual = 0;
            //busca o ponto que iniciou o alarme
            for (int i = 0; i < lstPontos.Count; i++)
            {
                var current = lstPontos[i];

                distanciaAtual = DistanciaPontosGPS(current.Posicao, new Posicao(alarmeSelecionado.Latitude.Value, alarmeSelecionado.Longitude.Value));
                if (distanciaAtual < dist)
                {
                    dist = distanciaAtual;
                    alarmeEncontrado = i;
                }
            }

            //busca o ponto que inicia no planejado
            dist = double.MaxValue;
            for (int i = 0; i < lstPontos.Count; i++)
            {
                var current = lstPontos[i];
                distanciaAtual = DistanciaPontosGPS(current.Posicao, new Posicao(iniRotograma.Latitude.Value, iniRotograma.Longitude.Value));
                if (distanciaAtual < dist)
                {
                    dist = distanciaAtual;
                    plannedEncontrado = i;
                }
            }

            //busca o ultimo ponto que termina no final do planejado
            dist = double.MaxValue;
            for (int i = lstPontos.Count - 1; i > -1; i--)
            {
                var current = lstPontos[i];
                distanciaAtual = DistanciaPontosGPS(current.Posicao, new Posicao(fimRotograma.Latitude.Value, fimRotograma.Longitude.Value));
                if (distanciaAtual < dist)
                {
                    dist = distanciaAtual;
                    finalplanEncontrado = i;
                }
            }
            // The alarm point widens the range: if it lies before the planned start it becomes the
            // start; otherwise, if it lies after the planned end, it becomes the end. Alarm at 2,
            // start 5 and end 9 give start 2.
            if (alarmeEncontrado < plannedEncontrado)
            {
                plannedEncontrado = alarmeEncontrado;
            }
            else
            {
                if (alarmeEncontrado > finalplanEncontrado)
                {
                    finalplanEncontrado = alarmeEncontrado;
                }
            }

            // Swaps start and end when the path runs opposite to the plan, so GetRange always gets
            // a non-negative count.
            if (finalplanEncontrado < plannedEncontrado)
            {
                var aux = finalplanEncontrado;
                finalplanEncontrado = plannedEncontrado;
                plannedEncontrado = aux;
            }

            // Turns the inclusive end index into an exclusive bound; with start 2 and end 9 it
            // becomes 10, and GetRange(2, 8) returns rows 2 to 9.
            if (finalplanEncontrado < lstPontos.Count)
                finalplanEncontrado++;

            return lstPontos.GetRange(plannedEncontrado, finalplanEncontrado - plannedEncontrado);
        }

        /// <summary>
        /// Método responsável por verificar os pontos que estão dentro dos trechos do rotograma
        /// </summary>
        /// <param name="alarmeSelecionado"></param>
        /// <param name="_pontos"></param>
        /// <param name="empresa"></param>
        /// <param name="enlacesRotograma"></param>
        /// <returns></returns>
        public static List<List<HistoricoDE>> IdentificarTrechosRotograma(VeiculoAlarme alarmeSelecionado, List<HistoricoDE> _pontos, Empresa empresa, List<LinhaEnlaceItinerario> enlacesRotograma, double padrao, Rotograma rotograma, TiposAlarme tipoAlarme)
        {
            // Splits _pontos into groups of consecutive points that lie near the rotogram path and
            // pass the check for the alarm type. The path is the enlaces sorted by Sequencia,
            // taken as segments between neighbours, and DistanciaGPS.DistanciaRetaPonto with
            // padrao decides nearness. Types other than the four rotogram types never validate, so
            // they yield an empty list.
            List<List<HistoricoDE>> retorno = new List<List<HistoricoDE>>();
            List<HistoricoDE> temp = new List<HistoricoDE>();
            int reservaDOP = -1;


            //Encontrar o ponto inicial
            enlacesRotograma = enlacesRotograma.OrderBy(r => r.Sequencia).ToList();

            // Checked after sorting; without a rotogram there are no limits to test, so null
            // rather than an empty list is returned.
            if (rotograma == null)
                return null;

            for (int i = 0; i < _pontos.Count; i++)
            {
                // Stops at the first segment that both contains the point within padrao and
                // validates it, so each point is added at most once.
                for (int e = 0; e < enlacesRotograma.Count - 1; e++)
                {
                    var p1 = new Posicao(enlacesRotograma[e].Latitude.Value, enlacesRotograma[e].Longitude.Value);
                    var p2 = new Posicao(enlacesRotograma[e + 1].Latitude.Value, enlacesRotograma[e + 1].Longitude.Value);

                    if (DistanciaGPS.DistanciaRetaPonto(p1, p2, _pontos[i].Posicao, padrao))
                    {
                        bool valida = false;
                        if (tipoAlarme.Equals(TiposAlarme.RotogramaExcessoVelocidadeChuva))
                        {
                            valida = ValidaPontoRotogramaComChuva(alarmeSelecionado, rotograma, _pontos[i]);
                        }
                        else if (tipoAlarme.Equals(TiposAlarme.RotogramaExcessoVelocidadeSemChuva))
                        {
                            valida = ValidaPontoRotogramaSemChuva(alarmeSelecionado, rotograma, _pontos[i]);
                        }
                        else if (tipoAlarme.Equals(TiposAlarme.RotogramaRestricaoHorario))
                        {
                            valida = ValidaPontoRotogramaRestricao(alarmeSelecionado, rotograma, _pontos[i]);
                        }
                        else if (tipoAlarme.Equals(TiposAlarme.RotogramaParadaIndevida))
                        {
                            valida = ValidaPontoRotogramaParadaIndevida(alarmeSelecionado, rotograma, _pontos[i]);
                        }

                        if (valida)
                        {
                            // A group starts with the preceding point as lead-in when there is
                            // one.
                            if (i > 0 && temp.Count == 0)
                                temp.Add(_pontos[i - 1]);

                            reservaDOP = i;
                            temp.Add(_pontos[i]);
                            break;
                        }
                    }
                }

                // temp is flushed on every matched point. A match at i gives [p(i-1), p(i)], and a
                // match at i+1 gives [p(i), p(i+1)]. Its first point has the same coordinates as
                // the previous group's last, so it is dropped and p(i+1) appended, giving [p(i-1),
                // p(i), p(i+1)]. A gap starts a new group.
                if (temp.Count > 0)
                {
                    // When the very first point matches there is no lead-in, so the second point
                    // is added as a trailer, giving the group two points.
                    if (reservaDOP == 0 && temp.Count == 1 && _pontos.Count > 1)
                    {
                        temp.Add(_pontos[1]);
                    }

                    if (retorno.LastOrDefault() != null && retorno.Last().Last().Longitude == temp.First().Longitude && retorno.LastOrDefault().Last().Latitude == temp.First().Latitude)
                    {
                        temp.RemoveAt(0);
                        retorno.LastOrDefault().AddRange(temp);
                    }
                    else
                        retorno.Add(temp);

                    temp = new List<HistoricoDE>();
                }
            }

            if (temp.Count > 0)
            {
                retorno.Add(temp);
                temp = new List<HistoricoDE>();
            }

            return retorno;
        }

        /// <summary>
        /// Only a point with exactly the alarm's timestamp qualifies; the rotogram is not
        /// consulted.
        /// </summary>
        private static bool ValidaPontoRotogramaParadaIndevida(VeiculoAlarme alarmeSelecionado, Rotograma rotograma, HistoricoDE historicoDE)
        {
            return alarmeSelecionado.DataHoraAlarme == historicoDE.DataHora;
        }

        /// <summary>
        /// Strictly faster than the wet-weather limit; a null on either side makes the lifted
        /// comparison false.
        /// </summary>
        private static bool ValidaPontoRotogramaComChuva(VeiculoAlarme alarmeSelecionado, Rotograma rotograma, HistoricoDE ponto)
        {
            return ponto.Velocidade > rotograma.VelocidadeComChuva;
        }
        /// <summary>
        /// Same strict rule against the dry-weather limit.
        /// </summary>
        private static bool ValidaPontoRotogramaSemChuva(VeiculoAlarme alarmeSelecionado, Rotograma rotograma, HistoricoDE ponto)
        {
            return ponto.Velocidade > rotograma.VelocidadeSemChuva;
        }
        /// <summary>
        /// Both bounds are exclusive and compared as time of day only, so the point's date does not
        /// matter.
        /// </summary>
        private static bool ValidaPontoRotogramaRestricao(VeiculoAlarme alarmeSelecionado, Rotograma rotograma, HistoricoDE ponto)
        {
            return rotograma.RestricaoDe.Value.TimeOfDay < ponto.DataHora.Value.TimeOfDay && ponto.DataHora.Value.TimeOfDay < rotograma.RestricaoAte.Value.TimeOfDay;
        }


        #region Tratamentos para os alarmes do tipo comboio

        /// <summary>
        /// Processa historico do trafego de comboios
        /// </summary>
        /// <param name="addForma"></param>
        /// <param name="empresa"></param>
        /// <param name="alarmeSelecionado"></param>
        /// <param name="pontosHisto1"></param>
        /// <param name="pontosHisto2"></param>
        /// <returns></returns>
        public static Comboios ProcessarHistoricoComboio(bool addForma, Empresa empresa, VeiculoAlarme alarmeSelecionado, List<HistoricoDE> pontosHisto1, List<HistoricoDE> pontosHisto2)
        {

            // Finds convoy stretches. Each primary point at or after the alarm time is matched
            // against the second history's points within the time tolerance, and the nearest one
            // within the distance tolerance is taken. Consecutive matches form one Comboio pairing
            // both histories, and a primary point whose candidates are all too far closes the
            // current stretch. Returns null if either history is empty; otherwise returns the
            // stretches with their durations and the summed TempoTotal in minutes.
            if (pontosHisto1.Count == 0)
                return null;

            if (pontosHisto2.Count == 0)
                return null;

            System.DateTime minDate;
            System.DateTime maxDate;

            double distancia = 0.0;
            List<Comboio> comboios = new List<Comboio>();
            Comboio comboio = null;
            List<HistoricoDE> candidatos = null;
            int idx2 = 0;
            // The defaults of 50 and one minute apply only without an empresa; with one, both
            // values are read through .Value.
            var toleranciaPadrao = 50;
            var toleranciaHoraPadrao = new TimeSpan(0, 1, 0);
            bool inrange = false;

            //verifica se existe configuração para obter parâmetros na tabela da empresa
            if (empresa != null)
            {
                toleranciaPadrao = empresa.BusComboioTolerDistanciaMet.Value;
            }
            if (empresa != null)
            {
                toleranciaHoraPadrao = empresa.BusComboioTolerTempo.Value;
            }

            //----- Pegar somente os poumtos maiores que a data de referência do alarme -------------
            for (int idx1 = 0; idx1 < pontosHisto1.Count; idx1++)
            {
                // Points before the alarm time are skipped entirely and do not change the current
                // stretch.
                if (pontosHisto1[idx1].DataHora < alarmeSelecionado.DataHoraAlarme)
                    continue;

                // The window uses the Hours, Minutes and Seconds components of the tolerance;
                // 00:01:30 around 10:00:00 gives 09:58:30 to 10:01:30.
                minDate = pontosHisto1[idx1].DataHora.Value;
                minDate = minDate.AddHours(-toleranciaHoraPadrao.Hours);
                minDate = minDate.AddMinutes(-toleranciaHoraPadrao.Minutes);
                minDate = minDate.AddSeconds(-toleranciaHoraPadrao.Seconds);

                maxDate = pontosHisto1[idx1].DataHora.Value;
                maxDate = maxDate.AddHours(toleranciaHoraPadrao.Hours);
                maxDate = maxDate.AddMinutes(toleranciaHoraPadrao.Minutes);
                maxDate = maxDate.AddSeconds(toleranciaHoraPadrao.Seconds);

                candidatos = pontosHisto2.Where(p2 => p2.DataHora >= minDate && p2.DataHora <= maxDate).ToList();
                // inrange is reset only here, so a primary point with no candidates in the time
                // window keeps the previous value and neither extends nor closes an open stretch.
                if (candidatos != null && candidatos.Count > 0)
                {
                    idx2 = -1;
                    double menor = double.MaxValue;
                    inrange = false;

                    //pega o ponto mais próximo
                    for (int x = 0; x < candidatos.Count; x++)
                    {
                        distancia = DistanciaPontosGPS(new Posicao(pontosHisto1[idx1].Latitude.Value, pontosHisto1[idx1].Longitude.Value), new Posicao(candidatos[x].Latitude.Value, candidatos[x].Longitude.Value));
                        // Only candidates within the distance tolerance count; among them the
                        // nearest wins, and ties keep the first.
                        if (distancia <= toleranciaPadrao)
                        {
                            inrange = true;
                            if (distancia < menor)
                            {
                                menor = distancia;
                                idx2 = x;
                            }
                        }
                    }

                    if (inrange)
                    {
                        if (comboio == null)
                        {
                            comboio = new Comboio();
                            // A new stretch gets one lead-in pair when possible: the previous
                            // primary point and the second-history point whose Codigo is one less
                            // than the matched candidate's. The lead-in is skipped if no such
                            // Codigo exists.
                            if (idx1 > 0) //pega mais um ponto para inserir quando existir
                            {
                                var pontoAnteriorComboio = pontosHisto2.Where(p => p.Codigo == candidatos[idx2].Codigo - 1).FirstOrDefault();
                                if (pontoAnteriorComboio != null)
                                {
                                    comboio.HistoricoPrincipal.Add(pontosHisto1[idx1 - 1]);
                                    comboio.HistoricoComboio.Add(pontoAnteriorComboio);
                                }
                            }
                        }
                        comboio.HistoricoPrincipal.Add(pontosHisto1[idx1]);
                        comboio.HistoricoComboio.Add(candidatos[idx2]);
                    }
                }

                if (!inrange && comboio != null)
                {
                    comboios.Add(comboio);
                    comboio = null;
                    continue;
                }
            }
            // Closes a stretch still open when the primary history ends.
            if (comboio != null)
            {
                comboios.Add(comboio);
                comboio = null;
            }

            var tempoTotal = 0.0;

            foreach (var item in comboios)
            {
                // Duration uses only the primary history's first and last timestamps, lead-in
                // included; 10:00:00 to 10:03:20 gives Tempo 3.33 minutes and StrTempo "3m20s".
                var min = item.HistoricoPrincipal.First().DataHora.Value;
                var max = item.HistoricoPrincipal.Last().DataHora.Value;

                var diferenca = max.Subtract(min);
                item.Tempo = diferenca.TotalMinutes;

                if (diferenca.Hours != 0)
                {
                    item.StrTempo = string.Format("{0}h{1}m{2}s", diferenca.Hours, diferenca.Minutes, diferenca.Seconds);
                }
                else
                {
                    item.StrTempo = string.Format("{0}m{1}s", diferenca.Minutes, diferenca.Seconds);
                }

                tempoTotal += item.Tempo;
            }

            var result = new Comboios();
            result.TempoTotal = tempoTotal;
            result.Historico = comboios;

            return result;
        }

        /// <summary>
        /// Utiliza informações da consulta para processar dados adicionais conforme o tipo do alarme selecionado
        /// </summary>
        /// <param name="alarme"></param>
        /// <returns></returns>
        public static string processaInformacaoAdicional(VeiculoAlarme alarme, IOperacaoConsultaServico _servicoConsulta)
        {
            // Builds extra text by alarm rule: planned/realised times for arrival and departure
            // alarms, the other vehicle's identifier for convoy formation and the speed for
            // rotogram alarms. Nothing is returned without a rule or an occurrence terminal, so
            // even rotogram alarms need TerminalOcorrencia here.
            if (alarme.RegraOrigem == null)
                return string.Empty;

            LinhaTerminal ocorrencia = alarme.TerminalOcorrencia;
            string retorno = string.Empty;

            if (ocorrencia != null)
            {
                switch (alarme.RegraOrigem)
                {
                    //Chegada
                    case (int)TiposAlarme.ChegadaAdiantada:
                    case (int)TiposAlarme.ChegadaAtrasada:
                        if (ocorrencia.ChegadaRealizada != null)
                            retorno = ProcessaFormatoPadraoDiffHoras(ocorrencia.ChegadaPrevista, ocorrencia.ChegadaRealizada, true);
                        break;

                    //Saída
                    case (int)TiposAlarme.SaidaAdiantada:
                    case (int)TiposAlarme.SaidaAtrasada:
                        if (ocorrencia.SaidaRealizada != null)
                            retorno = ProcessaFormatoPadraoDiffHoras(ocorrencia.SaidaPrevista, ocorrencia.SaidaRealizada, true);
                        break;

                    case (int)TiposAlarme.QuebraSequencia:
                    case (int)TiposAlarme.QuebraItinerario:

                        break;
                    case (int)TiposAlarme.FormacaoComboio:
                        if (_servicoConsulta != null)
                        {
                            // Expects exactly three dynamic records; after sorting by Codigo, the
                            // first record's Informacao is parsed as the other vehicle's code. Any
                            // other count leaves the text empty.
                            var informacoesDinamicas = _servicoConsulta.CarregarVeiculosAlarmesInfDinPorCodigoAlarme(alarme.Codigo);
                            if (informacoesDinamicas != null && informacoesDinamicas.Count == 3)
                            {
                                string[] dados = informacoesDinamicas.OrderBy(i => i.Codigo).Select(i => i.Informacao).ToArray();
                                var veiculo = _servicoConsulta.CarregarVeiculoPorCodigo(Convert.ToInt32(dados[0]));
                                retorno = string.Format("{0}: {1}", Detalhes.Participante, veiculo.Identificador);
                            }
                        }
                        break;
                    case (int)TiposAlarme.RotogramaExcessoVelocidadeChuva:
                    case (int)TiposAlarme.RotogramaExcessoVelocidadeSemChuva:
                    case (int)TiposAlarme.RotogramaParadaIndevida:
                    case (int)TiposAlarme.RotogramaRestricaoHorario:
                        // alarme.Velocidade is formatted as is; a null value prints as an empty
                        // string before "km/h".
                        retorno = string.Format("Velocidade Atingida: {0} km/h", alarme.Velocidade);
                        break;
                    default:
                        retorno = string.Empty;
                        break;
                }
            }
            return retorno;
        }


        /// <summary>
        /// Obtém string de diff de horas
        /// </summary>
        /// <param name="primeira"></param>
        /// <param name="segunda"></param>
        /// <returns></returns>
        public static string DiffDuasDatas(DateTime primeira, DateTime segunda)
        {
            // The difference is primeira minus segunda, and zero components are left out: 2 min 30
            // s gives "2m30s", exactly one hour gives "1h". A positive difference is labelled late
            // and a negative one early, the opposite sign convention to
            // processaFormatoPadraoDiffHoras.
            string result = string.Empty;

            var diff = primeira - segunda;

            if (diff.Hours != 0)
                result = result + Math.Abs(diff.Hours) + "h";

            if (diff.Minutes != 0)
                result = result + Math.Abs(diff.Minutes) + "m";

            if (diff.Seconds != 0)
                result = result + Math.Abs(diff.Seconds) + "s";

            string faixaAlarme = string.Empty;
            // The label uses total minutes rounded half to even, so 2.5 minutes rounds to 2 and 30
            // seconds or less gets no label.
            int valido = (int)Math.Round(diff.TotalMinutes, 0);
            
            if (valido != 0)
            {
                if (valido > 0)
                    faixaAlarme = Detalhes.LabelAtrasado;
                else
                    faixaAlarme = Detalhes.LabelAdiantado;
            }

            // Both parts go into the resource format string and the result is trimmed, removing
            // spaces left at the ends when a part is empty.
            return string.Format(Detalhes.LabelInfoAdicionalDiffFormat, result, faixaAlarme).Trim();
        }

        /// <summary>
        /// Obtém FCV padrão para exibição no mapa de tráfego.
        /// </summary>
        /// <param name="fcvDE"></param>
        /// <param name="descricao"></param>
        /// <returns></returns>
        public static dynamic GetDefaultFcvOP(FcvDE fcvDE, string descricao)
        {
            // Derives a status word from the FCV state: annulled or finished when concluded,
            // awaiting history only for that active sub-state, and inactive when inactive. Any
            // other combination leaves it empty, and the word fills chegada, saida and estado
            // alike.
            string estado = string.Empty;
            if (fcvDE.Status == StatusFCV.Concluida)
            {
                if (fcvDE.EstadoFinalizada == EstadosFCVFinalizada.Anulada)
                    estado = GeralOperacao.Anulada.ToUpper();
                else
                    estado = GeralOperacao.Finalizada.ToUpper();
            }
            else if (fcvDE.Status == StatusFCV.Ativa)
            {
                if (fcvDE.EstadoAtiva == EstadosFCVAtiva.AguardandoHistorico)
                    estado = GeralOperacao.AguardandoHistorico.ToUpper();
            }
            else if (fcvDE.Status == StatusFCV.Inativa)
                estado = GeralOperacao.Inativa.ToUpper();

            // Fixed grey terminal and not-performed signal classes. realizadaMenor and
            // realizadaMaior are the earliest realised arrival and the latest realised departure
            // over the terminals, or null when Terminais is null.
            return new
            {
                codigo = fcvDE.Codigo,
                descricao = descricao,
                terminalClass = "terminal terminal-cinza",
                terminalClass2 = "terminal terminal-cinza",
                sinalizadorClass = "sinalizador sinalizador-nao-realizado",
                sinalizadorClass2 = "sinalizador sinalizador-nao-realizado",
                chegada = new { text = estado },
                saida = new { text = estado },
                veiculo = fcvDE.Veiculo.IdentificadorVeiculo,
                qtdAlarmesPendentes = fcvDE.QtdAlarmesPendentes,
                qtdAlarmesInvalidos = fcvDE.QtdAlarmesInvalidos,
                qtdAlarmesValidos = fcvDE.QtdAlarmesValidos,
                estado = estado,
                realizadaMenor = fcvDE.Terminais?.Min(x => x.ChegadaRealizada),
                realizadaMaior = fcvDE.Terminais?.Max(x => x.SaidaRealizada)
            };
        }

        /// <summary>
        /// Obtém a string do texto da situação.
        /// </summary>
        /// <param name="alarme"></param>
        /// <returns></returns>
        public static string GetSituacao(VeiculoAlarme alarme)
        {
            // Arrival and departure alarms render the realised time against the planned one in
            // parentheses with no extra text: planned 10:00:00 and realised 10:05:30 give "(5m30s"
            // plus the late label and ")". These branches read TerminalOcorrencia and its realised
            // time through .Value. Other rules give an empty string.
            switch (alarme.RegraOrigem)
            {
                case (int)TiposAlarme.ChegadaAdiantada:
                case (int)TiposAlarme.ChegadaAtrasada:
                    return processaFormatoPadraoDiffHoras(alarme.TerminalOcorrencia.ChegadaPrevista, alarme.TerminalOcorrencia.ChegadaRealizada.Value, "", "");
                case (int)TiposAlarme.SaidaAdiantada:
                case (int)TiposAlarme.SaidaAtrasada:
                    return processaFormatoPadraoDiffHoras(alarme.TerminalOcorrencia.SaidaPrevista, alarme.TerminalOcorrencia.SaidaRealizada.Value, "", "");
                default:
                    return string.Empty;
            }
        }
        #endregion
        #endregion
    }
}
