/*
 * Maps one vertical table, by CodigoTabelaVertical, into an application configuration under a
 * description and identifier. Its field mappings hang below it, and it points back to its
 * ConfiguracaoApp through CodigoConfiguracaoApp.
 */
using System.Collections.Generic;

namespace Contexto.Terminais.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppTabela
    {
        public int Codigo {get; set; }

        public int CodigoTabelaVertical {get; set; }

        public string Descricao {get; set; }

        public string Identificador {get; set; }

        public int CodigoConfiguracaoApp {get; set; }

        public virtual ConfiguracaoApp ConfiguracaoApp{ get; set; }

        public virtual ICollection<ConfiguracaoAppTabelaCampo> ConfiguracaoAppTabelaCampo {get; set; }

    }
}
