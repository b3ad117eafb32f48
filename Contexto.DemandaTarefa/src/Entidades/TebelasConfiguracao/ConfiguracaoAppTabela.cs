/*
 * Defines per-company app configuration: a ConfiguracaoApp owns ConfiguracaoAppTabela and
 * ConfiguracaoAppVinculacao entries, and each table entry points at a vertical table and owns its
 * field mappings.
 */
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoApp
    {
        public int Codigo { get; set; }

        public string NomeAplicativo { get; set; }

        public int CodigoEmpresa { get; set; }

        public virtual ICollection<ConfiguracaoAppTabela> ConfiguracaoAppTabela { get; set; }
        public virtual ICollection<ConfiguracaoAppVinculacao> ConfiguracaoAppVinculacao { get; set; }

        
    }

    /// <summary>
    /// Maps one vertical table, by CodigoTabelaVertical, into an app configuration under an
    /// Identificador string.
    /// </summary>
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
