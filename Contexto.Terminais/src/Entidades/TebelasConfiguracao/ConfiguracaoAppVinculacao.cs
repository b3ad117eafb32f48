/*
 * Names one table link, by CodigoVinculacaoTabelas, inside an application configuration, with a
 * description, an identifier and its own field mappings. It points back to ConfiguracaoApp through
 * CodigoConfiguracaoApp.
 */
using System.Collections.Generic;

namespace Contexto.Terminais.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppVinculacao
    {
        public int Codigo {get; set; }

        public int CodigoVinculacaoTabelas {get; set; }

        public string Descricao {get; set; }

        public string Identificador {get; set; }

        public int CodigoConfiguracaoApp {get; set; }

        public virtual ConfiguracaoApp ConfiguracaoApp{ get; set; }

        public virtual ICollection<ConfiguracaoAppVinculacaoCampo> ConfiguracaoAppVinculacaoCampo {get; set; }
    }
}
