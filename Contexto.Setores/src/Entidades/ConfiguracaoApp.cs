/*
 * Holds one application configuration for a company, keyed by CodigoEmpresa, with its table
 * entries and link entries held as two child collections.
 */
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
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
