/*
 * Parameters for a vertical table lookup: table code, key field name, and maps of return and key
 * codes.
 */
using System.Collections.Generic;
using System.Net.Http;
using Dominio.Controle.ObjetoValor.TabelasVerticais;

namespace Dominio.Controle.ObjetoValor
{
    public class ConfiguracaoConsultaTabelaVertical
    {
        public int CodigoTabela { get; set; }

        public string NomeCampoChave { get; set; }

        public Dictionary<int, int> CodigosRetorno { get; set; }

        /// <summary>
        /// Unlike CodigosRetorno, this field starts as an empty dictionary, so callers can add to
        /// it directly.
        /// </summary>
        public Dictionary<int, int> CodigosChave = new Dictionary<int, int>();
    }
}
