/*
 * Serializable terminal visit in an FCV execution, with planned and actual times, vehicle and line
 * codes, and its shape given as a circle centre and radius or as a list of coordinates.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class HistoricoExecucaoFCVTerminalQuery
    {
        public HistoricoExecucaoFCVTerminalQuery()
        {
            // The coordinate list starts empty.
            FormasCoordernadas = new List<HistoricoExecucaoFCVFormaCoordernadaQuery>();
        }

        public int? CodigoVeiculo { get; set; }
        public int? CodigoLinha { get; set; }
        public DateTime ChegadaPrevista { get; set; }
        public DateTime? Chegada { get; set; }
        public DateTime? Saida { get; set; }
        public int CodigoForma { get; set; }
        public int? TipoForma { get; set; }
        public int? LatitudeCentro { get; set; }
        public int? LongitudeCentro { get; set; }
        public string Cor { get; set; }
        public int? Raio { get; set; }
        public IEnumerable<HistoricoExecucaoFCVFormaCoordernadaQuery> FormasCoordernadas { get; set; }
    }
}
