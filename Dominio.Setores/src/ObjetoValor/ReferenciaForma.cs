/*
 * Describes one reference shape with contact and address text, optional coordinates and radius,
 * sector and macro sector links, area entries and an observation kept as bytes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text;
using Dominio.Setores.Enumeradores;

namespace Dominio.Setores.ObjetoValor
{
    public class ReferenciaForma
    {
        
        public string Identificador { get; set; }
        public string Tipo { get; set; }
        public string Contato { get; set; }
        public string Telefone { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public byte[] Observacao { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoTipo { get; set; }
        public int? Raio { get; set; }
        public int? CodigoSetor { get; set; }
        public int? CodigoMacroSetor { get; set; }
        public List<Contexto.Setores.Entidades.SetorArea> Area { get; set; }

        /// <summary>
        /// Checked is fixed at false and Visivel at true; both are read-only here, unlike the
        /// settable pair on TiposReferencias.
        /// </summary>
        public bool Checked             { get => false;   }
        public bool Visivel             { get => true;    }

        public TipoReferencia TipoReferencia { get; set; }

        /// <summary>
        /// NotMapped keeps this computed text out of the data mapping; it decodes Observacao as
        /// ASCII, where bytes above 127 become '?', and gives an empty string when Observacao is
        /// null.
        /// </summary>
        [NotMapped]
        public string ObservacaoDisplay
        {
            get => Observacao != null ? System.Text.Encoding.ASCII.GetString(Observacao) : string.Empty;
        }
    }
}
