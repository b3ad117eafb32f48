/*
 * Maps one table link, by CodigoVinculacaoTabelas, into a ConfiguracaoApp with a description and
 * Identificador, and owns its ConfiguracaoAppVinculacaoCampo field mappings.
 */
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppVinculacao
    {
        public int Codigo { get; set; }

        public int CodigoVinculacaoTabelas { get; set; }

        public string Descricao { get; set; }
        public string Identificador { get; set; }

        public int CodigoConfiguracaoApp { get; set; }

        public virtual ConfiguracaoApp ConfiguracaoApp { get; set; }
        public virtual ICollection<ConfiguracaoAppVinculacaoCampo> ConfiguracaoAppVinculacaoCampo { get; set; }

        
    }
}
