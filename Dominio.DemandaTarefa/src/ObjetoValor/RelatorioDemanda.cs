/*
 * Carries one demand's data for a printed report. Dates and times are already split into separate
 * strings. Child lists hold observation records, collaborators and quantities. Coordenadas is the
 * only computed value, and the lists stay null until assigned.
 */
using System;
using System.Collections.Generic;
namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class RelatorioDemanda
    {
        public int Codigo { get; set; }
        public string NomeSolicitante { get; set; }
        public string EmailSolicitante { get; set; }
        public string TelefoneSolicitante { get; set; }
        public string Status { get; set; }
        public string NomeUsuario { get; set; }
        public string Origem { get; set; }
        public string DataAbertura { get; set; }
        public string HoraAbertura { get; set; }
        public string DataFechamento { get; set; }
        public string HoraFechamento { get; set; }
        public string TextoFotos { get; set; }
        public string DataFoto { get; set; }
        public string FotoPath { get; set; }
        public string Observacao { get; set; }
        public string Endereco { get; set; }
        public string TipoDemanda { get; set; }
        public string SubTipoDemanda { get; set; }
        public string Regiao { get; set; }
        public string Fiscal { get; set; }
        public string Responsavel { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoResponsavel { get; set; }
        public int CodigoFiscal { get; set; }
        public string FiscalRegiao { get; set; }

        /// <summary>
        /// These are doubles, unlike the integer coordinates in GridDemanda.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// Joins the two coordinates as "lat, long". Double.ToString follows the current culture,
        /// so a comma decimal separator could produce -23,5. The Replace turns every comma into a
        /// dot, giving "-23.5, -46.6" in any culture. Zero coordinates give "0, 0".
        /// </summary>
        public string Coordenadas
        {
            get
            {
                return Latitude.ToString().Replace(",", ".") + ", " + Longitude.ToString().Replace(",", ".");
            }
        }

        public string MacroSetor { get; set; }
        public string Setor { get; set; }
        public string Bairro { get; set; }

        public List<ApontamentoObservacaoDemanda> Apontamentos { get; set; }
        public List<ColaboradoresRelatorioDemanda> Colaboradores { get; set; }
        public List<QuantitativosRelatorioDemanda> Quantitativos { get; set; }
    }
}
