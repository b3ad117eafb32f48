/*
 * Per-company configuration root for a named application. It owns the table mappings and link
 * mappings that point back to it through CodigoConfiguracaoApp.
 */
using System.Collections.Generic;

namespace Contexto.Terminais.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoApp
    {
        public int Codigo { get ; set ; }

        public string NomeAplicativo { get ; set ; }

        public int CodigoEmpresa { get; set; }

        public virtual ICollection<ConfiguracaoAppTabela> ConfiguracaoAppTabela { get ; set ; }

        public virtual ICollection<ConfiguracaoAppVinculacao> ConfiguracaoAppVinculacao { get ; set ; }
    }
}
