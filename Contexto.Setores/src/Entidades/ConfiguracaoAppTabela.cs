/*
 * Describes one table entry inside an application configuration. It points back to its parent
 * through CodigoConfiguracaoApp and the ConfiguracaoApp navigation, and holds the field entries
 * for that table.
 */
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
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
