/*
 * Settings for a vertical table lookup: table code, key field name, code maps and table
 * configuration.
 */
using Contexto.Veiculos.Entidades;
using System.Collections.Generic;


namespace Dominio.Veiculos.ObjetoValor
{
    public class ConfiguracaoConsultaTabelaVertical
    {
        public int CodigoTabela { get; set; }

        public string NomeCampoChave { get; set; }

        /// <summary>
        /// A field initialized empty, while CodigosRetorno stays null until assigned.
        /// </summary>
        public Dictionary<int, int> CodigosChave = new Dictionary<int, int>();

        public Dictionary<int, int> CodigosRetorno { get; set; }

        public ConfiguracaoAppTabela ConfTabela { get; set; }
    }
}
