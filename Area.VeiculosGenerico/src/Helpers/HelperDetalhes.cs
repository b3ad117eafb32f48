/*
 * Turns history points into HistoricoModel rows for the details view. Each row gets a stretch to a
 * neighbouring point (distance from DistanciaGPS.LeiCosenos plus duration in milliseconds) and the
 * point's position, time and speed. Stopped points also get how long they stayed. invertido
 * decides which neighbour counts as previous and which as next. A positive limite ends the list
 * once the running distance passes it.
 */
using System;
using InfraEstrutura;
using System.Collections.Generic;
using System.Linq;
using Area.Comum.Util;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.ObjetoValor;
using Area.VeiculosGenerico.ViewModel;

namespace Area.VeiculosGenerico.Helpers
{
    public class HelperDetalhes
    {
        public static List<HistoricoModel> ProcessaListaHistorico2Model(List<HistoricoPonto> retorno, double limite, bool invertido, TiposAlarmes? tipoAlarme = null, DateTime? chegadaPrevista = null, DateTime? saidaPrevista = null)
        {
            var retornoViewModel = new List<HistoricoModel>();
            HistoricoModel viewModel = null;
            double distanciaTotal = 0;
            for (int incrementador = 0; incrementador < retorno.Count; incrementador++)
            {
                viewModel = new HistoricoModel();
                // && binds tighter than ||, so inverted lists build a stretch for every point,
                // while normal lists start at index 1. The neighbour is i+1 when inverted and i-1
                // otherwise. The last inverted point falls back to itself, which gives distance 0
                // and duration 0.
                if (incrementador > 0 && !invertido || invertido)
                {
                    viewModel.Trecho = new Trecho();
                    var idx = invertido ? incrementador + 1 : incrementador - 1;

                    if (idx >= retorno.Count)
                        idx = incrementador;

                    double distancia = DistanciaGPS.LeiCosenos(retorno[idx].Posicao, retorno[incrementador].Posicao);
                    distanciaTotal = distanciaTotal + distancia;
                    viewModel.Trecho.Distancia = distancia;
                    TimeSpan dif = retorno[incrementador].DataHora.Value - retorno[idx].DataHora.Value;
                    viewModel.Trecho.Duracao = dif.TotalMilliseconds;
                    // The break comes before the current point is added, so the point that crosses
                    // limite is left out. For example, with limite 10 and stretches of 4, 5 and 3
                    // from p1 to p3, the totals are 4, 9 and 12, and only p0 to p2 are returned.
                    if (limite > 0 && distanciaTotal > limite)
                    {
                        break;
                    }
                }

                viewModel.Ponto = retorno[incrementador].Posicao;
                viewModel.DataHora = retorno[incrementador].DataHora.Value;
                viewModel.DataHoraCompleta = retorno[incrementador].DataHora.Value;
                viewModel.Velocidade = retorno[incrementador].Velocidade.Value;
                viewModel.Situacao = string.Empty;
                // Any Parado value other than "F" counts as stopped.
                viewModel.Parado = (!retorno[incrementador].Parado.Equals("F") ? 1 : 0) == 1;
                if (viewModel.Parado)
                {
                    // The next point follows list order in the other direction from the stretch.
                    // The stop time is the next point's time minus this point's time. At the edge
                    // of the list there is no next point, so the stop lasts zero and DataHoraFim
                    // equals this point's time.
                    var posicaoProximo = invertido ? incrementador - 1 : incrementador + 1;

                    if (posicaoProximo < retorno.Count && posicaoProximo > -1)
                    {
                        viewModel.TempoParado = ProcessaInfoPontoParado(retorno[incrementador], retorno[posicaoProximo]);
                        viewModel.DataHoraFim = retorno[posicaoProximo].DataHora.Value;
                    }
                    else
                    {
                        viewModel.TempoParado = ProcessaInfoPontoParado(retorno[incrementador], retorno[incrementador]);
                        viewModel.DataHoraFim = retorno[incrementador].DataHora.Value;
                    }
                    viewModel.DataHoraInicio = retorno[incrementador].DataHora.Value;
                }
                viewModel.InfoWindow = new PainelHistorico(viewModel);
                retornoViewModel.Add(viewModel);
            }

            return retornoViewModel;
        }

        private static TimeSpan ProcessaInfoPontoParado(HistoricoPonto ponto, HistoricoPonto proximoPonto)
        {
            return (proximoPonto.DataHora.Value).Subtract(ponto.DataHora.Value);
        }
    }
}
