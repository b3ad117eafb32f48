/*
 * Describes one quantitative entry of a demand: a measured value with its unit code, location and
 * fiscal, plus a single combined timestamp string.
 */
using System;
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class ApontamentoQuantitativoDemanda
    {
        public int CodigoApontamento { get; set; }
        public int Apontamento { get; set; }
        public DateTime? DataHora { get; set; }
        public int? Latitude { get; set; }
        public string Local { get; set; }
        public int? Longitude { get; set; }
        public double? Medicao { get; set; }
        public int? UnidadeMedida { get; set; }
        public int CodigoFiscal { get; set; }
        public string Fiscal { get; set; }
        public string Observacao { get; set; }

        /// <summary>
        /// For a time of 14:05:09 the part after the dash reads "14h05m09s", and the year before it
        /// has two digits.
        /// </summary>
        public string DataDisplay
        {
            get { return string.Format("{0:dd/MM/yy} - {0:HH}h{0:mm}m{0:ss}s", DataHora); }
        }

        public string DescricaoMedida { get; set; }
    }
}
