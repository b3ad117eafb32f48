/*
 * Gathers what a vertical-table lookup needs: the table, its key field name, code maps for key and
 * return fields, and the app table configuration.
 */
using Contexto.Terminais.Entidades.TebelasConfiguracao;
using System.Collections.Generic;

namespace Dominio.Terminais.ObjetoValor
{
    public class ConfiguracaoConsultaTabelaVertical
    {
        public int CodigoTabela { get; set; }
        public string NomeCampoChave { get; set; }
        public Dictionary<int, int> CodigosRetorno { get; set; }
        /// <summary>
        /// A field rather than a property, created empty so it is never null on a new instance.
        /// CodigosRetorno, by contrast, stays null until it is assigned.
        /// </summary>
        public Dictionary<int, int> CodigosChave = new Dictionary<int, int>();
        public ConfiguracaoAppTabela ConfiguracaoAppTabela { get; set; }
    }
}
