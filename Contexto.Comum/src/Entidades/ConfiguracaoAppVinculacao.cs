/*
 * Link entry of an application configuration. It holds a link-tables code, a description and an
 * identifier, belongs to a ConfiguracaoApp through CodigoConfiguracaoApp, and owns its field
 * entries.
 */
using System.Collections.Generic;

namespace Contexto.Comum.Entidades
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
