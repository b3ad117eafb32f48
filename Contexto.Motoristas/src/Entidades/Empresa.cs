using System;
using System.Collections.Generic;

namespace Contexto.Motoristas.Entidades
{
    /// <summary>
    /// Company that owns the summons settings.
    /// </summary>
    [Serializable]
    public class Empresa
    {
        public int Codigo { get; set; }

        public virtual ICollection<ConfiguracaoConvocacao> ConfiguracaoConvocacao { get; set; }
    }
}
