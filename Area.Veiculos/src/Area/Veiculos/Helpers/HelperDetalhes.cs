/*
 * Turns a vehicle's raw history points (HistoricoDE) into HistoricoModel entries for display, in
 * one pass over the list. For each point it records a segment (distance and duration) to a
 * neighbouring point and keeps a running distance total that can stop the walk early. When a
 * ConfiguracaoEnlace is given, it also builds an early/late arrival or departure status text.
 * Stopped points get a stop span measured to the next point in walk order. The invertido flag
 * decides which neighbour each calculation uses, and the private helper computes the stop span.
 */
using Area.Veiculos.Models;
using Area.Veiculos.ViewModel;
using Dominio.Comum.Enumeradores;
using Dominio.Veiculos;
using Dominio.Veiculos.ObjetoValor;
using Dominio.Veiculos.Rastreamento.ComunicacaoInterna;
using InfraEstrutura.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Area.Veiculos.Helpers
{
    public class HelperDetalhes
    {
        /// <summary>
        /// Método que processa os pontos da lista do historico (HistoricoModel)
        /// </summary>
        /// <param name="retorno">Retorno da lista de pontos do histórico do veículo</param>
        /// <param name="limite">Distância máxima acumulada a processar (0 para sem limite)</param>
        /// <param name="invertido">Indica se a lista está em ordem inversa</param>
        /// <param name="configuracaoEnlace">Configuração de referência de chegada e saída</param>
        /// <returns>Retorna a lisa processada e completa em Area.Veiculos.HistoricoModel</returns>
        public static List<HistoricoModel> ProcessaListaHistorico2Model(List<HistoricoDE> retorno, double limite, Boolean invertido, ConfiguracaoEnlace configuracaoEnlace, TiposAlarme? tipoAlarme = default(TiposAlarme?), DateTime? chegadaPrevista = default(DateTime?) , DateTime? saidaPrevista = default(DateTime?))
        {
            List<HistoricoModel> retValue = new List<HistoricoModel>();
            HistoricoModel historicoModel = null;
            // Running sum of segment distances, checked against limite after each segment.
            double totalDistancia = 0.0;
            
            for (int i = 0; i < retorno.Count; i++)
            {
                historicoModel = new HistoricoModel();
                // A segment is computed for every point when invertido is set, but forward mode
                // skips index 0 because it measures from the previous element.
                if ((i > 0 && !invertido) | invertido)
                {
                    //Processa o trajeto
                    historicoModel.Trecho = new Trecho();
                    // Inverted mode measures from the following element. For the last element j
                    // would equal Count, so it falls back to i, which gives a zero-length,
                    // zero-duration segment.
                    int j = invertido ? i + 1 : i - 1;
                    if (j >= retorno.Count)
                        j = i;

                    // The distance unit is whatever DistanciaGPS.LeiCosenos returns, and limite
                    // must be in the same unit.
                    var distancia = DistanciaGPS.LeiCosenos(retorno[j].Posicao, retorno[i].Posicao);
                    totalDistancia += distancia;
                    historicoModel.Trecho.Distancia = distancia;

                    // Milliseconds from the neighbour to this point. For example, a neighbour at
                    // 10:00:00 and this point at 10:00:30 give 30000, and the result is negative
                    // when the neighbour is later.
                    historicoModel.Trecho.Duracao = (retorno[i].DataHoraHistorico.Value - retorno[j].DataHoraHistorico.Value).TotalMilliseconds;

                    // The break comes before the point is added, so the point that pushes the
                    // total past limite is dropped along with all later ones. With limite 1000 and
                    // forward segments 400, 500 and 200, points 0–2 are kept and the walk stops at
                    // point 3. A limite of 0 or less disables the cap.
                    if (limite > 0 && totalDistancia > limite)
                    {
                        break;
                    }
                }

                historicoModel.Ponto = retorno[i].Posicao;
                // DataHora, DataHoraHistorico and Velocidade are read with .Value, so a point
                // missing any of them throws InvalidOperationException.
                historicoModel.DataHora = retorno[i].DataHora.Value;
                historicoModel.DataHoraCompleta = retorno[i].DataHoraHistorico.Value;

                if (retorno[i].DataHoraGMT.HasValue)
                    historicoModel.DataHoraGMT = retorno[i].DataHoraGMT.Value;

                historicoModel.Velocidade = retorno[i].Velocidade.Value;
                // The status stays empty when no ConfiguracaoEnlace is supplied.
                historicoModel.Situacao = string.Empty;

                if (configuracaoEnlace != null)
                {
                    double? diferencaHoras = null;
                    bool ForaPadrao = false;
                    string strAdiantadoAtrasado = string.Empty;
                    string strChegadaOuSaida = string.Empty;

                    // Points at or before the realized arrival reference are compared with
                    // DataReferenciaChegada. A positive difference means the point is before the
                    // reference (early), and a negative one means it is after (late).
                    if (configuracaoEnlace.DataReferenciaChegadaRealizada != null && retorno[i].DataHoraHistorico <= configuracaoEnlace.DataReferenciaChegadaRealizada)
                    {
                        diferencaHoras = (configuracaoEnlace.DataReferenciaChegada - (DateTime)retorno[i].DataHoraHistorico).TotalMilliseconds;
                        if (diferencaHoras >= 0)
                        {
                            // Tolerances are compared directly with the millisecond difference, so
                            // they are in milliseconds. The test is strict, so a difference equal
                            // to the tolerance is still within standard.
                            ForaPadrao = diferencaHoras > configuracaoEnlace.ToleranciaChegadaAdiantada;
                            strAdiantadoAtrasado = Resources.DetalhesVeiculos.LabelAdiantado;
                        }
                        else
                        {
                            ForaPadrao = -diferencaHoras > configuracaoEnlace.ToleranciaChegadaAtrasada; ;
                            strAdiantadoAtrasado = Resources.DetalhesVeiculos.LabelAtrasado;
                        }
                        strChegadaOuSaida = Resources.DetalhesVeiculos.LabelChegada + " ";
                    }
                    else
                    {
                        // Points at or after the realized departure reference are compared with
                        // DataReferenciaSaida.
                        if (configuracaoEnlace.DataReferenciaSaidaRealizada != null && retorno[i].DataHoraHistorico >= configuracaoEnlace.DataReferenciaSaidaRealizada)
                        {
                            diferencaHoras = (configuracaoEnlace.DataReferenciaSaida - (DateTime)retorno[i].DataHoraHistorico).TotalMilliseconds;
                            if (diferencaHoras >= 0)
                            {
                                ForaPadrao = diferencaHoras > configuracaoEnlace.ToleranciaSaidaAdiantada;
                                strAdiantadoAtrasado = Resources.DetalhesVeiculos.LabelAdiantado;
                            }
                            else
                            {
                                ForaPadrao = -diferencaHoras > configuracaoEnlace.ToleranciaSaidaAtrasada;
                                strAdiantadoAtrasado = Resources.DetalhesVeiculos.LabelAtrasado;
                            }
                            strChegadaOuSaida = Resources.DetalhesVeiculos.LabelSaida + " ";
                        }
                        else
                        {
                            // Points between the two realized references, or any point when those
                            // references are null, are also measured against DataReferenciaSaida
                            // with the departure tolerances.
                            diferencaHoras = (configuracaoEnlace.DataReferenciaSaida - (DateTime)retorno[i].DataHoraHistorico).TotalMilliseconds;
                            if (diferencaHoras >= 0)
                            {
                                ForaPadrao = diferencaHoras > configuracaoEnlace.ToleranciaSaidaAdiantada;
                                strAdiantadoAtrasado = Resources.DetalhesVeiculos.LabelAdiantado;
                            }
                            else
                            {
                                ForaPadrao = -diferencaHoras > configuracaoEnlace.ToleranciaSaidaAtrasada;
                                strAdiantadoAtrasado = Resources.DetalhesVeiculos.LabelAtrasado;
                            }
                            strChegadaOuSaida = Resources.DetalhesVeiculos.LabelChegada + " ";
                        }
                    }
                    if (diferencaHoras != null)
                    {
                        // The sign is dropped for display because the early/late label already
                        // carries the direction.
                        if (diferencaHoras < 0)
                            diferencaHoras *= -1;

                        string formata = "{0:ss}s {1}";
                        // Picks the format by size: 5,430,000 ms shows as "01h30m30s", 90,500 ms
                        // as "01m30s", and 45,000 ms as "45s", each followed by the label.
                        if (diferencaHoras >= 60 * 60 * 1000)
                        {
                            formata = "{0:hh}h{0:mm}m{0:ss}s {1}";
                        }
                        else
                        {
                            if (diferencaHoras >= 60 * 1000)
                            {
                                formata = "{0:mm}m{0:ss}s {1}";
                            }
                            else
                            {
                                formata = "{0:ss}s {1}";
                            }
                        }
                        TimeSpan diferencaHorasHMS = TimeSpan.FromMilliseconds((double)diferencaHoras);
                        historicoModel.Situacao = strChegadaOuSaida + String.Format(formata, diferencaHorasHMS, strAdiantadoAtrasado);
                        historicoModel.SituacaoForaPadrao = ForaPadrao;
                    }
                }

                // Any Parado value other than "F" counts as stopped.
                historicoModel.Parado = retorno[i].Parado.Equals("F") ? false : true;
                if (historicoModel.Parado)
                {
                    // The stop ends at the next element in walk order: i+1 forward and i-1
                    // inverted, which is the opposite neighbour from the one the segment uses.
                    var indiceProximo = invertido ? i - 1 : i + 1;
                    if (indiceProximo < retorno.Count && indiceProximo > -1)
                    {
                        historicoModel.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[indiceProximo]);
                        historicoModel.DataHoraFim = retorno[indiceProximo].DataHoraHistorico.Value;
                    }
                    else
                    {
                        // At the list edge the point is paired with itself, so TempoParado is zero
                        // and DataHoraFim equals DataHoraInicio.
                        historicoModel.TempoParado = ProcessaInfoPontoParado(retorno[i], retorno[i]);
                        historicoModel.DataHoraFim = retorno[i].DataHoraHistorico.Value;
                    }
                    historicoModel.DataHoraInicio = retorno[i].DataHoraHistorico.Value;
                }

                // The panel is built only after every field is set, so it receives the completed
                // model.
                historicoModel.InfoWindow = new PainelHistorico(historicoModel);
                retValue.Add(historicoModel);
            }

            return retValue;
        }

        /// <summary>
        /// Returns the next point's time minus this point's time, which is negative when the next
        /// point is earlier. Both points need DataHoraHistorico.
        /// </summary>
        private static TimeSpan ProcessaInfoPontoParado(HistoricoDE ponto, HistoricoDE proximoPonto)
        {
            return proximoPonto.DataHoraHistorico.Value.Subtract(ponto.DataHoraHistorico.Value);
        }

    }
}
