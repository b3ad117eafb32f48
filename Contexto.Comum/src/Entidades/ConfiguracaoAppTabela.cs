/*
 * Table entry of an application configuration. It holds a vertical-table code, a description and
 * an identifier, belongs to one ConfiguracaoApp through CodigoConfiguracaoApp, and owns its field
 * entries.
 */
using System.Collections.Generic;

namespace Contexto.Comum.Entidades
{
    public class ConfiguracaoAppTabela
    {
        public int Codigo { get; set; }

        public int CodigoTabelaVertical { get; set; }

        public string Descricao { get; set; }

        public string Identificador { get; set; }

        public int CodigoConfiguracaoApp { get; set; }

        public virtual ConfiguracaoApp ConfiguracaoApp { get; set; }

        public virtual ICollection<ConfiguracaoAppTabelaCampo> ConfiguracaoAppTabelaCampo { get; set; }
    }
}
