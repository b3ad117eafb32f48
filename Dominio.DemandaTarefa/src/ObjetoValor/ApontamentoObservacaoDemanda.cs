/*
 * Describes one observation entry on a demand: the text, who logged it, where, an optional measure
 * and the photos taken with it, plus date and time strings built from the optional Data.
 */
using System;
using System.Collections.Generic;
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class ApontamentoObservacaoDemanda
    {
        public int Codigo { get; set; }
        public string Observacao { get; set; }
        public DateTime? Data { get; set; }
        public int CodigoFiscal { get; set; }
        public string Fiscal { get; set; }

        /// <summary>
        /// Prints a two-digit year, unlike the four-digit year of the photo classes; a null Data
        /// yields the "__/__/__" mask.
        /// </summary>
        public string DataDisplay
        {
            get
            {
                return Data != null ?
                    ((DateTime)Data).ToString("dd/MM/yy") :
                    "__/__/__";
            }
        }

        /// <summary>
        /// The value is formatted twice with an "h" between hour and minute, so 9:05 becomes
        /// "09h05", while the null mask keeps a colon.
        /// </summary>
        public string HoraDisplay
        {
            get
            {
                return Data != null ?
                    string.Format("{0:HH}h{0:mm}", Data) :
                    "__:__";
            }
        }

        public string Endereco { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double? Medida { get; set; }
        public int? CodigoMedida { get; set; }
        public string MedidaFormatada { get; set; }
        public int Apontamento { get; set; }
        public List<FotosRelatorioDemanda> Fotos { get; set; }
    }
}
