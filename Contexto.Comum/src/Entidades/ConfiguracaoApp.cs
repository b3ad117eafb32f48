/*
 * Per-company application configuration that owns a list of table entries and a list of link
 * entries, each pointing back through CodigoConfiguracaoApp.
 */
using System.Collections.Generic;

namespace Contexto.Comum.Entidades
{
    public class ConfiguracaoApp
    {
        public int Codigo { get; set; }

        public string NomeAplicativo { get; set; }

        public int CodigoEmpresa { get; set; }

        public virtual ICollection<ConfiguracaoAppTabela> ConfiguracaoAppTabela { get; set; }

        public virtual ICollection<ConfiguracaoAppVinculacao> ConfiguracaoAppVinculacao { get; set; }
    }
}
