/*
 * Joins an app configuration to one vertical table under an identifier. CodigoConfiguracaoApp and
 * CodigoTabelaVertical pair with its two navigations, and ConfiguracaoAppTabelaCampo lists the
 * fields chosen for that table.
 */
using System.Collections.Generic;
using Contexto.Controle.Entidades.TabelasVerticais;

namespace Contexto.Controle.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppTabela
    {
        public int Codigo { get; set; }
        public int CodigoTabelaVertical { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int CodigoConfiguracaoApp { get; set; }
        public virtual ConfiguracaoApp ConfiguracaoApp { get; set;}
        public virtual TabelaVertical TabelaVertical { get; set; }
        public virtual ICollection<ConfiguracaoAppTabelaCampo> ConfiguracaoAppTabelaCampo { get; set; }
    }
}
