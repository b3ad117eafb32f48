/*
 * Groups reference shapes under one type code and description, with checked and visible flags.
 */
using System.Collections.Generic;
using Dominio.Setores.Enumeradores;

namespace Dominio.Setores.ObjetoValor
{
    public class TiposReferencias
    {
        public TiposReferencias(){}

        /// <summary>
        /// Starts unchecked and visible; the parameterless constructor leaves both flags false and
        /// Referencias null, and neither constructor sets TipoReferencia.
        /// </summary>
        public TiposReferencias(int codigo, string descricao, List<ReferenciaForma> referencias)
        {
            Codigo = codigo;
            Descricao = descricao;
            Checked = false;
            Visivel = true;
            Referencias = referencias;
        }


        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public List<ReferenciaForma> Referencias { get; set; }
        public bool Checked { get; set; }
        public bool Visivel { get; set; }
        public TipoReferencia TipoReferencia { get; set; }
    }
}
