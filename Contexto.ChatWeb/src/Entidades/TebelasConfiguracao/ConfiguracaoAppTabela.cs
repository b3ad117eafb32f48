/*
 * Child of ConfiguracaoApp, joined by CodigoConfiguracaoApp, that refers to a vertical table
 * through CodigoTabelaVertical. It owns the ConfiguracaoAppTabelaCampo rows, which
 * ConfiguracaoAppTabelaCampoMap links back through CodigoConfiguracaoAppTabela.
 */
using System.Collections.Generic;

namespace Contexto.ChatWeb.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppTabela
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoTabelaVertical { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int CodigoConfiguracaoApp { get; set; }

        public virtual ConfiguracaoApp ConfiguracaoApp { get; set; }
        public virtual ICollection<ConfiguracaoAppTabelaCampo> ConfiguracaoAppTabelaCampo { get; set; }

        #endregion Propriedades
    }
}
