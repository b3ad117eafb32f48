/*
 * Per-company app configuration that holds an application name and the ConfiguracaoAppVinculacao
 * rows linked to it.
 */
using System.Collections.Generic;

namespace Contexto.VeiculosGenerico.Entidades
{
    public class ConfiguracaoApp
    {
        public virtual ICollection<ConfiguracaoAppVinculacao> ConfiguracaoAppVinculacao { get; set; }

        public int Codigo { get; set; }
        public string NomeAplicativo { get; set; }
        public int CodigoEmpresa { get; set; }
         
    }
}
