/*
 * An application configuration record for one company, holding the ConfiguracaoAppVinculacao
 * entries that belong to it.
 */
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    public partial class ConfiguracaoApp
    {
        public int Codigo { get; set; }
        public string NomeAplicativo { get; set; }
        public int CodigoEmpresa { get; set; }

        public virtual ICollection<ConfiguracaoAppVinculacao> ConfiguracaoAppVinculacao { get; set; }
    }
}
