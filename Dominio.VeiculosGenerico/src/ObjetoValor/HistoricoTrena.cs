using System;
using Dominio.VeiculosGenerico;
using Area.Comum.Util;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /// <summary>
    /// Classe que representa o Objeto de Valor HistoricoTrena
    /// </summary>
    public class HistoricoTrena
    {
        public int Codigo { get; set; }

        public DateTime DataHora { get; set; }

        public int Trena { get; set; }

        /// <summary>
        /// Trena is the reading; TrenaDelta is its change.
        /// </summary>
        public int TrenaDelta { get; set; }
    }
}
