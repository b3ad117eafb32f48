/*
 * Settings for querying a vertical table: table code, key field name, code maps and the app table
 * configuration.
 */
using Contexto.Comum.Entidades;
using System.Collections.Generic;

namespace Dominio.Comum.ObjetoValor
{
    public class ConfiguracaoConsultaTabelaVertical
    {
        public int CodigoTabela { get; set; }

        public string NomeCampoChave { get; set; }
        public Dictionary<int, int> CodigosRetorno { get; set; }
        /// <summary>
        /// Initialised as a field, so it starts empty, whereas CodigosRetorno starts null until it
        /// is assigned.
        /// </summary>
        public Dictionary<int, int> CodigosChave = new Dictionary<int, int>();

        public ConfiguracaoAppTabela ConfTabela { get; set; }
    }
}
