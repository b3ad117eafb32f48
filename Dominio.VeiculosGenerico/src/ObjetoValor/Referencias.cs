using Dominio.VeiculosGenerico.Enumeradores;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

using Contexto.VeiculosGenerico.Entidades;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /// <summary>
    /// Usado para controlar continermente as referencias e tipos de referencia que serao exibidas no mapa
    /// </summary>
    public class Referencias
    {
        /// <summary>
        /// Lista de tipos de referencia de modelo de tecnologia
        /// </summary>
        public List<TiposReferencias> Referencia { get; set; }

        /// <summary>
        /// Lista de tipos de referencia do cliente
        /// </summary>
        public List<TiposReferencias> Cliente { get; set; }
    }

    /// <summary>
    /// Classe que armazena os dados do tipo de referencia utilizado para controlar a exibição no mapa
    /// </summary>
    public class TiposReferencias
    {
        /// <summary>
        /// Codigo do tipo de referencia
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Descrição do tipo de referencia
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Lista de referencias
        /// </summary>
        public List<ReferenciaForma> Referencias { get; set; }

        /// <summary>
        /// Every type starts unchecked and visible on the map.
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
    }
}
