/*
 * Internal record of nullable integers and one nullable date-time, so each absent value stays
 * distinct from zero.
 */
using System;

namespace Dominio.EditorRD.ObjetoValor
{
    internal class HistoricoOV
    {
        public int? Codigo { get; set; }
        public int? DataLong { get; set; }
        public int? Hodometro { get; set; }
        public int? Horimetro { get; set; }
        public int? CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public int? Consumo { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int? HistoricoPeriodo { get; set; }
    }
}
