/*
 * Wraps a history list and its statistics, and builds the list of stop points. The constructor
 * picks the stopped entries, sorts them by start time, and folds each run of back-to-back stops at
 * the same coordinates into its first entry. The merged entries are the same objects held in
 * Lista, so Lista sees the merged values.
 */
using Area.VeiculosGenerico.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Resources;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Marked serializable so the whole view model, lists included, can be serialized by
    /// BinaryFormatter-style serializers.
    /// </summary>
    [Serializable]
    public class HistoricoViewModel
    {
        public HistoricoViewModel(List<HistoricoModel> historicoModel, EstatisticasViewModel estatisticasViewModel)
        {
            Lista = historicoModel;
            Estatisticas = estatisticasViewModel;
            // Lista must not be null, or the Where call throws.
            PontosParada = Lista.Where(e => e.Parado).OrderBy(x => x.DataHoraInicio).ToList();

            if (PontosParada.Count > 1)
            {
                // Walks backward so that RemoveAt(i + 1) only moves items already visited. A run
                // A, B, C folds C into B and then B into A, which leaves a single entry.
                for (int i = PontosParada.Count - 2; i >= 0; i--)
                {
                    // Matching needs the end time to equal the next start exactly and both
                    // coordinates to be equal. For example, A ending at 10:05 and B starting at
                    // 10:05 at the same point merge, so A takes B's end time and the sums of both
                    // stop times, distances and durations.
                    if (PontosParada[i].DataHoraFim == PontosParada[i + 1].DataHoraInicio &&
                        PontosParada[i].Latitude == PontosParada[i + 1].Latitude &&
                        PontosParada[i].Longitude == PontosParada[i + 1].Longitude)
                    {
                        PontosParada[i].DataHoraFim = PontosParada[i + 1].DataHoraFim;
                        PontosParada[i].TempoParado = PontosParada[i].TempoParado + PontosParada[i + 1].TempoParado;
                        PontosParada[i].Distancia = PontosParada[i].Distancia + PontosParada[i + 1].Distancia;
                        PontosParada[i].Duracao = PontosParada[i].Duracao + PontosParada[i + 1].Duracao;
                        // The info-window panel is rebuilt so that it shows the merged times and
                        // totals.
                        PontosParada[i].InfoWindow = new PainelHistorico(PontosParada[i]);
                        PontosParada.RemoveAt(i + 1);
                    }
                }
            }
        }

        public List<HistoricoModel> Lista { get; set; }

        public List<HistoricoModel> PontosParada { get; set; }

        public EstatisticasViewModel Estatisticas { get; set; }

        public String PathImgPontoParada
        {
            get { return VeiculosGenericoImagens.PontoParada.GetImg(); }
        }
    }
}
