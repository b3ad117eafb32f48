/*
 * Describes one task photo for a report and derives a measure label and a coordinate string for
 * printing.
 */
using System;
using Contexto.DemandaTarefa.Entidades;
using System.Drawing.Imaging;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class FotosRelatorioTarefa
    {
        public int Codigo { get; set; }
        public string SubTipoServico { get; set; }
        public DateTime ApontamentoData { get; set; }
        public string ApontamentoEndereco { get; set; }
        public string Url { get; set; }
        public int CodigoTarefa{ get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public double? MedidaValor { get; set; }
        /// <summary>
        /// Empty unless MedidaValor is above zero; 12.5 with unit "m" prints "12.5 m", using the
        /// current culture's decimal separator.
        /// </summary>
        public string Medida { get { return (MedidaValor != null && MedidaValor > 0) ? MedidaValor.ToString() + " " + UnidadeMedida : string.Empty; } }
        public string UnidadeMedida { get; set; }
        public string TipoServico { get; set; }
        public string ApontamentoCoordenadas
        {
            get {
                // Commas become dots, so a culture with decimal commas still prints 12,5 as
                // "12.5", giving for example "12.5, 34.25"; the separating comma is added after
                // the replace and stays.
                return Latitude.ToString().Replace(",", ".") + ", " + Longitude.ToString().Replace(",", ".");                
            }
        }
        public string Observacao { get; set; }
    }
}
