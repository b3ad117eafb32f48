/*
 * Describes a map reference shape: identity, type, contact and address, integer coordinates with
 * an optional radius, sector links, area polygons and a reference type. Observation is held as
 * bytes and exposed as text, and the selection and visibility flags are fixed values.
 */
using Dominio.VeiculosGenerico.Enumeradores;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text;


using Contexto.VeiculosGenerico.Entidades;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**<summary>
        Descrição: Classe de ObjetoValor para servir de chave de mapeamento entre o procedimento
                    de passagens e o DataReader que retorna este objeto. 
        Modelo de uso: QueryDatabase
        </summary>**/
    public class ReferenciaForma
    {   
        public string Identificador { get; set; }

        public string Tipo { get; set; }

        public string Contato { get; set; }

        public string Telefone { get; set; }

        public string Endereco { get; set; }  

        public string Bairro { get; set; }

        public string Cidade { get; set; }

        /// <summary>
        /// Raw bytes that ObservacaoDisplay turns into text.
        /// </summary>
        public byte[] Observacao { get; set; }

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public int CodigoTipo { get; set; }
        public int? Raio { get; set; }

        /// <summary>
        /// NotMapped keeps this computed text out of the database mapping, and the empty setter
        /// ignores assignments.
        /// </summary>
        [NotMapped]
        public string ObservacaoDisplay
        {
            get
            {
                if (Observacao != null)
                {
                    // ASCII decoding turns each byte above 127 into '?', so accented characters do
                    // not survive; a null array yields an empty string.
                    return Encoding.ASCII.GetString(this.Observacao);
                }
                else
                {
                    return string.Empty;
                }
            }
            set { }
        }

        public int? CodigoSetor { get; set; }
        public int? CodigoMacroSetor { get; set; }

        public List<SetorArea> Area { get; set; }

        /// <summary>
        /// Checked always returns false and Visivel always returns true; neither has a setter.
        /// </summary>
        public bool Checked
        {
            get
            {
                return false;
            }
        }

        public bool Visivel
        {
            get
            {
                return true;
            }
        }

        public TipoReferencia TipoReferencia { get; set; }
    }
}
