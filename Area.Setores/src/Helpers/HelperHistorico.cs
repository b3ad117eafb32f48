/*
 * Turns an ordered list of position records into route-history points. Each record is paired with
 * a neighbour to get the step distance and elapsed time. A running distance total can cut the
 * route short once it passes a limit. Stopped records also get a stop span, measured towards the
 * neighbour on the other side. Each point ends with a PainelHistorico built from its own fields.
 */
using System.Collections.Generic;
using Area.Comum.ViewModel;
using Area.Comum.Util;
using Dominio.Setores.ObjetoValor;
using Area.Setores.Models;
using Area.Setores.ViewModel;
using Posicao = Area.Comum.Util.Posicao;

namespace Area.Setores.Helpers
{
    public static class HelperHistorico
    {
        public static List<HistoricoModel> ProcessaHistoricoAlarme(List<Historico> retorno, double limite, bool invertido)
        {
            List<HistoricoModel> rota = new List<HistoricoModel>();

            double distanciaTotal = 0;

            for (int i = 0; i < retorno.Count; i++)
            {
                var ponto = new HistoricoModel();

                // Forward mode skips the first record, which has no previous neighbour. Inverted
                // mode measures every record against the one after it.
                if ((i > 0 && !invertido) || invertido)
                {
                    int proximoPonto = invertido ? i + 1 : i - 1;
                    // In inverted mode the last record has no next one, so it is measured against
                    // itself, giving zero distance and zero duration.
                    if (proximoPonto >= retorno.Count)
                        proximoPonto = i;

                    var distancia = DistanciaGPS.LeiCosenos(new Posicao(retorno[proximoPonto].Posicao.Latitude, retorno[proximoPonto].Posicao.Longitude), new Posicao(retorno[i].Posicao.Latitude, retorno[i].Posicao.Longitude));
                    distanciaTotal += distancia;

                    ponto.Distancia = distancia;

                    // This is the time from the neighbour to this record. In forward mode it is
                    // the gap since the previous record.
                    var duracao = retorno[i].DataHora.Value - retorno[proximoPonto].DataHora.Value;
                    ponto.Duracao = duracao;

                    // A limit of zero or less turns the cut-off off. Otherwise the record that
                    // pushes the total past the limit is dropped, along with all records after it.
                    // With limit 100 and steps of 40, 50 and 30, three points are returned: the
                    // first point, then totals 40 and 90, with 120 breaking.
                    if (limite > 0 && distanciaTotal > limite)
                    {
                        break;
                    }
                }

                ponto.Ponto = new Posicao(retorno[i].Posicao.Latitude, retorno[i].Posicao.Longitude);
                ponto.DataHora = retorno[i].DataHora.Value;
                ponto.DataHoraGMT = retorno[i].DataHoraGMT.Value;
                ponto.DataHoraCompleta = retorno[i].DataHora.Value;
                ponto.Velocidade = retorno[i].Velocidade.Value;
                ponto.Situacao = string.Empty;
                // Only the value "F" counts as moving, and any other value marks the point as
                // stopped.
                ponto.Parado = (retorno[i].Parado.Equals("F") ? 0 : 1) == 1;
                if (ponto.Parado)
                {
                    // The stop is measured towards the neighbour opposite the one used for the
                    // distance step. With no neighbour in range, the stop is zero and ends where
                    // it starts.
                    int proximoPonto = invertido ? i - 1 : i + 1;
                    if (proximoPonto < retorno.Count && proximoPonto > -1)
                    {
                        ponto.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[proximoPonto]);
                        ponto.DataHoraFim = retorno[proximoPonto].DataHora.Value;
                    }
                    else
                    {
                        ponto.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[i]);
                        ponto.DataHoraFim = retorno[i].DataHora.Value;
                    }

                    ponto.DataHoraInicio = retorno[i].DataHora.Value;
                }

                // The panel is built here because it reads DataHora, Velocidade, Distancia and
                // Duracao, which must already be set.
                ponto.InfoWindow = new PainelHistorico(ponto);

                ponto.Latitude = retorno[i].Latitude;
                ponto.Longitude = retorno[i].Longitude;

                rota.Add(ponto);
            }

            return rota;
        }

        private static System.TimeSpan ProcessaInfoPontoParado(Historico ponto, Historico proximoPonto)
        {
            // The result is positive when the second record is later than the first.
            return proximoPonto.DataHora.Value.Subtract(ponto.DataHora.Value);
        }
    }
}
