/*
 * Turns a vehicle's raw position records into display models with segment distance and duration,
 * stop periods, door open/close pairing and an early or late label against a link's reference
 * times. HistoricoEspecifico sorts the records, anchors on the first one at or after a start time
 * pulled back by company settings, and keeps the run of neighbours lying within a distance of that
 * anchor. HistoricoAdicional converts a list as given and also fills the odometer and raw
 * timestamp. TrechoPlotadoVerde walks back from a given instant over a built model list until the
 * summed distance reaches 500 and flags those points.
 */
using Area.Operacao.Helpers.Detalhes;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Area.Operacao.Helpers.Historico
{
    public static class HistoricoHelper
    {
        /// <summary>
        /// Returns an empty list when historicoFull is null or empty. When empresa is given, its
        /// settings replace both the look-back window and distanciaLimite, so the distanciaLimite
        /// argument only applies when empresa is null; without empresa the search starts exactly at
        /// dataInicial.
        /// </summary>
        public static List<Area.Operacao.Models.HistoricoModel> HistoricoEspecifico(Contexto.Comum.Entidades.Empresa empresa, List<HistoricoDE> historicoFull, IEnumerable<LinhaTerminal> terminais, ConfiguracaoEnlace configuracaoEnlace
              , DateTime dataInicial, DateTime dataFinal, int distanciaLimite, bool fromFCV = false, DateTime? horarioAlarme = null)
        {

            DateTime inicioConsiderarHistoricoAnterior = dataInicial;
            DateTime fimConsiderarHistoricoPosterior = dataFinal;

            List<Area.Operacao.Models.HistoricoModel> historicoRetorno = new List<Area.Operacao.Models.HistoricoModel>();
            List<HistoricoDE> historico = historicoFull;
            Area.Operacao.Models.HistoricoModel modelInicio = null;
            int indicePortaAberta = 0;

            if (historico != null && historico.Count > 0)
            {
                List<HistoricoDE> historicoFiltrado = new List<HistoricoDE>();
                int indiceIntervalo = -1;
                int indiceIni = 0;
                int indiceFim = 0;
                double dist = 0d;

                if (empresa != null)
                {
                    // The look-back defaults to 15 minutes: with dataInicial at 10:00 and no
                    // company setting, the anchor search starts at 09:45.
                    inicioConsiderarHistoricoAnterior = dataInicial.Add(empresa.SinoticoDetalhesTempo.HasValue ? -empresa.SinoticoDetalhesTempo.Value : -TimeSpan.FromMinutes(15));
                    // Falls back to 1000 when the company has no distance setting.
                    distanciaLimite = empresa.SinoticoDetalhesDistancia.HasValue ? empresa.SinoticoDetalhesDistancia.Value : 1000;
                }

                historico = historico.OrderBy(r => r.DataHora).ToList();
                // The anchor is the earliest record at or after the look-back start; First throws
                // InvalidOperationException when every record is earlier.
                indiceIntervalo = historico.IndexOf(historico.First(hist => hist.DataHora.Value.Ticks >= inicioConsiderarHistoricoAnterior.Ticks));

                // Walks back from the anchor, moving indiceIni while each earlier point stays
                // within distanciaLimite of the anchor itself rather than of its neighbour, and
                // stops at the first point beyond it; e.g. anchor 5 with points 4 and 3 inside and
                // 2 outside gives indiceIni 3. With distanciaLimite of zero or less even the
                // anchor fails the test, and both bounds stay 0.
                for (int i = indiceIntervalo; i > -1; i--)
                {
                    // fromFCV skips the distance test and keeps everything from the first record.
                    if (fromFCV == true)
                    {
                        indiceIni = 0;
                        break;
                    }

                    dist = DistanciaGPS.LeiCosenos(new Posicao(historico[i].Longitude.Value, historico[i].Latitude.Value), new Posicao(historico[indiceIntervalo].Longitude.Value, historico[indiceIntervalo].Latitude.Value));
                    if (dist < distanciaLimite)
                        indiceIni = i;
                    else
                        break;
                }
                // The same test forward from the anchor sets indiceFim; with fromFCV the window
                // extends to the last record.
                for (int i = indiceIntervalo; i < historico.Count; i++)
                {
                    if (fromFCV == true)
                    {
                        indiceFim = historico.Count - 1;
                        break;
                    }

                    dist = DistanciaGPS.LeiCosenos(new Posicao(historico[i].Longitude.Value, historico[i].Latitude.Value), new Posicao(historico[indiceIntervalo].Longitude.Value, historico[indiceIntervalo].Latitude.Value));
                    if (dist < distanciaLimite)
                        indiceFim = i;
                    else
                        break;
                }
                // The kept window is the contiguous slice from indiceIni to indiceFim, which
                // includes the anchor whenever distanciaLimite is positive.
                for (int i = indiceIni; i <= indiceFim; i++)
                    historicoFiltrado.Add(historico[i]);

                List<HistoricoDE> allHistory = historicoFiltrado.OrderBy(x => x.DataHora.Value).ToList();
                Area.Operacao.Models.HistoricoModel modelTemp = null;
                double distAnteriorTrecho = 0;
                double distTrecho = 0;

                for (int i = 0; i < allHistory.Count; i++)
                {
                    modelTemp = new Area.Operacao.Models.HistoricoModel();

                    // The first kept point has no Trecho; each later point gets the distance from
                    // the previous point and the absolute time gap to it in milliseconds.
                    if (i > 0)
                    {
                        modelTemp.Trecho = new Area.Operacao.Models.Trecho();

                        int indexTemp = (i - 1);

                        distTrecho = DistanciaGPS.LeiCosenos(allHistory[indexTemp].Posicao, allHistory[i].Posicao);
                        distAnteriorTrecho += distTrecho;

                        modelTemp.Trecho.Distancia = distTrecho;
                        TimeSpan duracao = allHistory[i].DataHora.Value >= allHistory[indexTemp].DataHora.Value
                            ? allHistory[i].DataHora.Value - allHistory[indexTemp].DataHora.Value
                            : allHistory[indexTemp].DataHora.Value - allHistory[i].DataHora.Value;

                        modelTemp.Trecho.Duracao = duracao.TotalMilliseconds;
                    }

                    modelTemp.Ponto = allHistory[i].Posicao;
                    modelTemp.DataHora = allHistory[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                    modelTemp.Velocidade = allHistory[i].Velocidade.Value;
                    // Any flag value other than "F" counts as true, so an unexpected code reads as
                    // stopped or as a door event.
                    modelTemp.Parado = allHistory[i].Parado.Equals("F") ? false : true;
                    modelTemp.AbriuPorta = allHistory[i].AbriuPorta.Equals("F") ? false : true;
                    modelTemp.FechouPorta = allHistory[i].FechouPorta.Equals("F") ? false : true;

                    // The latest opening is remembered, and a closing up to
                    // QUANTIDADE_ENTRE_PONTOS_ABERTURA_FECHAMENTO records later copies its time
                    // into that opening's DataHoraFechamento; a point flagged both opened and
                    // closed pairs with itself, and a closing with no pending opening changes
                    // nothing.
                    if (modelTemp.AbriuPorta)
                    {
                        modelInicio = modelTemp;
                        indicePortaAberta = i;
                    }

                    if (modelTemp.FechouPorta && (i >= indicePortaAberta) && (i <= (indicePortaAberta + HelperDetalhes.QUANTIDADE_ENTRE_PONTOS_ABERTURA_FECHAMENTO)) && modelInicio != null)
                    {
                        modelInicio.DataHoraFechamento = modelTemp.DataHora;
                        modelInicio = null;
                        indicePortaAberta = 0;
                    }

                    // A stop spans from this record to the next one; if the next is earlier, the
                    // two are swapped as copies and the copy replaces allHistory[i], a list built
                    // here, so the caller's list is untouched. The last record becomes a
                    // zero-length stop using itself as both ends.
                    if (modelTemp.Parado)
                    {
                        int indexNext = (i + 1);

                        if (((i + 1) < allHistory.Count) && indexNext > -1)
                        {
                            HistoricoDE primeiroTemp = allHistory[i];
                            HistoricoDE ultimoTemp = allHistory[indexNext];

                            if (primeiroTemp.DataHora.Value > ultimoTemp.DataHora.Value)
                            {
                                HistoricoDE tmp = ultimoTemp.GetCopy();
                                ultimoTemp = primeiroTemp.GetCopy();
                                primeiroTemp = tmp.GetCopy();
                                allHistory[i] = primeiroTemp;
                            }

                            modelTemp.TempoParado = HelperDetalhes.ProcessaInfoPontoParado(primeiroTemp, ultimoTemp);
                            modelTemp.DataHoraFim = ultimoTemp.DataHora.Value.ToString("dd/MM HH:mm:ss");
                            modelTemp.DataHoraIniFim = string.Format("{0:dd/MM  HH:mm:ss} a {1:dd/MM  HH:mm:ss}", primeiroTemp.DataHora.Value, ultimoTemp.DataHora.Value);

                        }
                        else
                        {
                            modelTemp.TempoParado = HelperDetalhes.ProcessaInfoPontoParado(allHistory[i], allHistory[i]);
                            modelTemp.DataHoraFim = allHistory[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                            modelTemp.DataHoraIniFim = string.Format("{0:dd/MM  HH:mm:ss} a {1:dd/MM  HH:mm:ss}", allHistory[i].DataHora.Value, allHistory[i].DataHora.Value);
                        }

                        modelTemp.DataHoraInicio = allHistory[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                    }

                    modelTemp.Situacao = string.Empty;
                    if (configuracaoEnlace != null)
                    {
                        double? diferencaNoMomento = null;
                        bool foraPadrao = false;
                        string adiantadoAtrasadoDescricao = string.Empty;
                        string isSaida = "";
                        // Records up to the realized arrival are compared with the planned
                        // arrival, and others get no label unless the departure branch below
                        // applies. The difference is reference minus record time in milliseconds,
                        // so positive means early: reference 10:00 and record 09:58 give 120000,
                        // labelled early, and out of pattern only above
                        // ToleranciaChegadaAdiantada, which is compared directly with that
                        // millisecond value.
                        if (configuracaoEnlace.DataReferenciaChegadaRealizada.HasValue && allHistory[i].DataHora <= configuracaoEnlace.DataReferenciaChegadaRealizada)
                        {
                            diferencaNoMomento = (configuracaoEnlace.DataReferenciaChegada - allHistory[i].DataHora.Value).TotalMilliseconds;
                            // A difference of exactly zero counts as early.
                            if (diferencaNoMomento >= 0 && diferencaNoMomento.HasValue)
                            {
                                foraPadrao = diferencaNoMomento > configuracaoEnlace.ToleranciaChegadaAdiantada && diferencaNoMomento.HasValue;
                                adiantadoAtrasadoDescricao = Area.Operacao.App_GlobalResources.Detalhes.LabelAdiantado;
                            }
                            else
                            {
                                // Here the difference is negative, so its magnitude is
                                // compared with the tolerance.
                                foraPadrao = -diferencaNoMomento > configuracaoEnlace.ToleranciaChegadaAtrasada && diferencaNoMomento.HasValue;
                                adiantadoAtrasadoDescricao = Area.Operacao.App_GlobalResources.Detalhes.LabelAtrasado;
                            }

                            isSaida = Area.Operacao.App_GlobalResources.Detalhes.LabelChegada + " ";
                        }
                        else if (configuracaoEnlace.DataReferenciaSaidaRealizada.HasValue && allHistory[i].DataHora >= configuracaoEnlace.DataReferenciaSaidaRealizada)
                        {
                            diferencaNoMomento = (configuracaoEnlace.DataReferenciaSaida - allHistory[i].DataHora.Value).TotalMilliseconds;
                            if (diferencaNoMomento >= 0 && diferencaNoMomento.HasValue)
                            {
                                foraPadrao = diferencaNoMomento > configuracaoEnlace.ToleranciaSaidaAdiantada && diferencaNoMomento.HasValue;
                                adiantadoAtrasadoDescricao = Area.Operacao.App_GlobalResources.Detalhes.LabelAdiantado;
                            }
                            else
                            {
                                foraPadrao = -diferencaNoMomento > configuracaoEnlace.ToleranciaSaidaAtrasada && diferencaNoMomento.HasValue;
                                adiantadoAtrasadoDescricao = Area.Operacao.App_GlobalResources.Detalhes.LabelAtrasado;
                            }

                            isSaida = Area.Operacao.App_GlobalResources.Detalhes.LabelSaida + " ";
                        }

                        // The magnitude picks the format: 3725000 ms gives "01h02m05s" before the
                        // label, 125000 gives "02m05s" and 5000 gives "05s". The hh specifier
                        // shows only the hours part of the TimeSpan, so whole days do not appear
                        // in the text.
                        if (diferencaNoMomento.HasValue)
                        {
                            if (diferencaNoMomento.Value < 0)
                                diferencaNoMomento = diferencaNoMomento * -1;

                            string formatacao;
                            if (diferencaNoMomento.Value >= 3600000)
                                formatacao = "{0:hh}h{0:mm}m{0:ss}s {1}";
                            else if (diferencaNoMomento.Value >= 60000)
                                formatacao = "{0:mm}m{0:ss}s {1}";
                            else
                                formatacao = "{0:ss}s {1}";

                            TimeSpan diferenca = TimeSpan.FromMilliseconds(diferencaNoMomento.Value);

                            modelTemp.Situacao = isSaida + String.Format(formatacao, diferenca, adiantadoAtrasadoDescricao);
                            modelTemp.SituacaoForaPadrao = foraPadrao;
                        }
                    }

                    // Flags the record just before the anchor: anchor 5 with indiceIni 3 gives i
                    // == 1, which is full-history index 4; nothing is flagged when the anchor is
                    // the first kept record.
                    modelTemp.isSaidaRealizada = false;
                    // indiceIntervalo counts positions in the sorted full history, while i counts
                    // within the filtered list, so indiceIni is subtracted to line them up.
                    if (i == (indiceIntervalo - indiceIni - 1))
                        modelTemp.isSaidaRealizada = true;

                    modelTemp.isMaxTempoDistancia = false;
                    // indiceFim - indiceIni is the last index of the filtered list, so this marks
                    // the final kept record.
                    if (i == (indiceFim - indiceIni))
                        modelTemp.isMaxTempoDistancia = true;

                    historicoRetorno.Add(modelTemp);

                }
            }
            return historicoRetorno;
        }

        /// <summary>
        /// Converts every record in the given order, with no sorting, filtering or anchor, and also
        /// fills DataHoraPosicaoHistorico and Hodometro; the two position flags are always left
        /// false. Segment, stop, door and early/late handling follow the same steps as
        /// HistoricoEspecifico.
        /// </summary>
        public static List<Area.Operacao.Models.HistoricoModel> HistoricoAdicional(List<HistoricoDE> historicoFull, ConfiguracaoEnlace configuracaoEnlace, DateTime dataInicial)
        {
            List<Area.Operacao.Models.HistoricoModel> historicoRetorno = new List<Area.Operacao.Models.HistoricoModel>();
            double distAnteriorTrecho = 0, distTrecho;
            Area.Operacao.Models.HistoricoModel modelInicio = null;
            int indicePortaAberta = 0;

            for (int i = 0; i < historicoFull.Count; i++)
            {
                Area.Operacao.Models.HistoricoModel model = new Area.Operacao.Models.HistoricoModel();

                if (i > 0)
                {
                    int indexTemp = (i - 1);

                    model.Trecho = new Area.Operacao.Models.Trecho();
                    distTrecho = DistanciaGPS.LeiCosenos(historicoFull[indexTemp].Posicao, historicoFull[i].Posicao);
                    distAnteriorTrecho += distTrecho;

                    model.Trecho.Distancia = distTrecho;
                    TimeSpan duracao = historicoFull[i].DataHora.Value >= historicoFull[indexTemp].DataHora.Value
                        ? historicoFull[i].DataHora.Value - historicoFull[indexTemp].DataHora.Value
                        : historicoFull[indexTemp].DataHora.Value - historicoFull[i].DataHora.Value;

                    model.Trecho.Duracao = duracao.TotalMilliseconds;
                }
                 
                model.Ponto = historicoFull[i].Posicao;
                model.DataHoraPosicaoHistorico = historicoFull[i].DataHora.Value;
                model.DataHora = historicoFull[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                model.Velocidade = historicoFull[i].Velocidade.Value;
                model.Parado = historicoFull[i].Parado.Equals("F") ? false : true;
                model.AbriuPorta = historicoFull[i].AbriuPorta.Equals("F") ? false : true;
                model.FechouPorta = historicoFull[i].FechouPorta.Equals("F") ? false : true;
                model.Hodometro = historicoFull[i].Hodometro.HasValue || historicoFull[i].HodometroSobra.HasValue ? Convert.ToDouble(
                                                              (historicoFull[i].Hodometro.HasValue ? historicoFull[i].Hodometro.Value : 0) + "," +
                                                              (historicoFull[i].HodometroSobra.HasValue ? historicoFull[i].HodometroSobra.Value : 0).ToString().PadLeft(3, '0').Substring(0, 3)
                                                              ) : new Nullable<double>();

                if (model.AbriuPorta)
                {
                    modelInicio = model;
                    indicePortaAberta = i;
                }

                if (model.FechouPorta && (i >= indicePortaAberta) && (i <= (indicePortaAberta + HelperDetalhes.QUANTIDADE_ENTRE_PONTOS_ABERTURA_FECHAMENTO)) && modelInicio != null)
                {
                    modelInicio.DataHoraFechamento = model.DataHora;
                    modelInicio = null;
                    indicePortaAberta = 0;
                }

                if (model.Parado)
                {
                    int indexNext = (i + 1);
                    if (((i + 1) < historicoFull.Count) && indexNext > -1)
                    {
                        HistoricoDE primeiroTemp = historicoFull[i];
                        HistoricoDE ultimoTemp = historicoFull[indexNext];

                        // Unlike HistoricoEspecifico, the swap here writes the copy back into
                        // historicoFull, so the caller's list is changed.
                        if (primeiroTemp.DataHora.Value > ultimoTemp.DataHora.Value)
                        {
                            HistoricoDE tmp = ultimoTemp.GetCopy();
                            ultimoTemp = primeiroTemp.GetCopy();
                            primeiroTemp = tmp.GetCopy();
                            historicoFull[i] = primeiroTemp;
                        }

                        model.TempoParado = HelperDetalhes.ProcessaInfoPontoParado(primeiroTemp, ultimoTemp);
                        model.DataHoraFim = ultimoTemp.DataHora.Value.ToString("dd/MM HH:mm:ss");
                        model.DataHoraIniFim = string.Format("{0:dd/MM  HH:mm:ss} a {1:dd/MM  HH:mm:ss}", primeiroTemp.DataHora.Value, ultimoTemp.DataHora.Value);

                    }
                    else
                    {
                        model.TempoParado = HelperDetalhes.ProcessaInfoPontoParado(historicoFull[i], historicoFull[i]);
                        model.DataHoraFim = historicoFull[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                        model.DataHoraIniFim = string.Format("{0:dd/MM  HH:mm:ss} a {1:dd/MM  HH:mm:ss}", historicoFull[i].DataHora.Value, historicoFull[i].DataHora.Value);
                    }

                    model.DataHoraInicio = historicoFull[i].DataHora.Value.ToString("dd/MM HH:mm:ss");
                }

                model.Situacao = string.Empty;
                if (configuracaoEnlace != null)
                {
                    double? diferencaNoMomento = null;
                    bool foraPadrao = false;
                    string adiantadoAtrasadoDescricao = string.Empty;
                    string isSaida = "";
                    if (configuracaoEnlace.DataReferenciaChegadaRealizada.HasValue && historicoFull[i].DataHora <= configuracaoEnlace.DataReferenciaChegadaRealizada)
                    {
                        diferencaNoMomento = (configuracaoEnlace.DataReferenciaChegada - historicoFull[i].DataHora.Value).TotalMilliseconds;
                        if (diferencaNoMomento >= 0 && diferencaNoMomento.HasValue)
                        {
                            foraPadrao = diferencaNoMomento > configuracaoEnlace.ToleranciaChegadaAdiantada && diferencaNoMomento.HasValue;
                            adiantadoAtrasadoDescricao = Area.Operacao.App_GlobalResources.Detalhes.LabelAdiantado;
                        }
                        else
                        {
                            foraPadrao = -diferencaNoMomento > configuracaoEnlace.ToleranciaChegadaAtrasada && diferencaNoMomento.HasValue;
                            adiantadoAtrasadoDescricao = Area.Operacao.App_GlobalResources.Detalhes.LabelAtrasado;
                        }

                        isSaida = Area.Operacao.App_GlobalResources.Detalhes.LabelChegada + " ";
                    }
                    else if (configuracaoEnlace.DataReferenciaSaidaRealizada.HasValue && historicoFull[i].DataHora >= configuracaoEnlace.DataReferenciaSaidaRealizada)
                    {
                        diferencaNoMomento = (configuracaoEnlace.DataReferenciaSaida - historicoFull[i].DataHora.Value).TotalMilliseconds;
                        if (diferencaNoMomento >= 0 && diferencaNoMomento.HasValue)
                        {
                            foraPadrao = diferencaNoMomento > configuracaoEnlace.ToleranciaSaidaAdiantada && diferencaNoMomento.HasValue;
                            adiantadoAtrasadoDescricao = Area.Operacao.App_GlobalResources.Detalhes.LabelAdiantado;
                        }
                        else
                        {
                            foraPadrao = -diferencaNoMomento > configuracaoEnlace.ToleranciaSaidaAtrasada && diferencaNoMomento.HasValue;
                            adiantadoAtrasadoDescricao = Area.Operacao.App_GlobalResources.Detalhes.LabelAtrasado;
                        }

                        isSaida = Area.Operacao.App_GlobalResources.Detalhes.LabelSaida + " ";
                    }

                    if (diferencaNoMomento.HasValue)
                    {
                        if (diferencaNoMomento.Value < 0)
                            diferencaNoMomento = diferencaNoMomento * -1;

                        string formatacao;
                        if (diferencaNoMomento.Value >= 3600000)
                            formatacao = "{0:hh}h{0:mm}m{0:ss}s {1}";
                        else if (diferencaNoMomento.Value >= 60000)
                            formatacao = "{0:mm}m{0:ss}s {1}";
                        else
                            formatacao = "{0:ss}s {1}";

                        TimeSpan diferenca = TimeSpan.FromMilliseconds(diferencaNoMomento.Value);

                        model.Situacao = isSaida + String.Format(formatacao, diferenca, adiantadoAtrasadoDescricao);
                        model.SituacaoForaPadrao = foraPadrao;
                    }
                }

                model.isSaidaRealizada = false;

                model.isMaxTempoDistancia = false;

                historicoRetorno.Add(model);
            }
            return historicoRetorno;
        }

        /// <summary>
        /// Busca os trechos com menos de 500 metros e plota em verde
        /// </summary>
        public static void TrechoPlotadoVerde(ref List<Area.Operacao.Models.HistoricoModel> historico, DateTime dataInical)
        {
            // Finds the anchor by exact match on DataHoraPosicaoHistorico, which
            // HistoricoAdicional fills in; with no match IndexOf returns -1, both loops are
            // skipped and nothing is flagged.
            Area.Operacao.Models.HistoricoModel historicoNovo = historico.FirstOrDefault(r => r.DataHoraPosicaoHistorico == dataInical);
            int indiceLinhaVerde = historico.IndexOf(historicoNovo);

            int inicio = 0;
            double somaDeMetros = 0;
            int posterior = 0;

            // Walks back from the anchor, adding each segment's distance and moving inicio one
            // step earlier until the sum reaches 500: segments of 200, 250 and 100 going back from
            // anchor k stop at a sum of 550 with inicio at k-3. At index 0 there is no earlier
            // point, so inicio ends at 0.
            for (int i = indiceLinhaVerde; i >= 0; i--)
            {
                posterior = (i - 1);

                if (i >= 0 && posterior >= 0 && historico[i] != null && historico[posterior] != null)
                    somaDeMetros = somaDeMetros + DistanciaGPS.LeiCosenos(historico[posterior].Ponto, historico[i].Ponto);

                inicio = posterior >= 0 ? posterior : i;

                if (somaDeMetros >= 500)
                {
                    break;
                }

            }

            // Flags every point from inicio through the anchor inclusive; flags outside that range
            // keep their current values.
            for (int i = inicio; i <= indiceLinhaVerde; i++)
                historico[i].isSaidaRealizada = true;
        }
    }
}
