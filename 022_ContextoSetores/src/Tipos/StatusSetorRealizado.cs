using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    public enum StatusSetorRealizado
    {
        /// <summary>
        /// Each status is stored or read by its one-letter Description, so letters must stay
        /// unique.
        /// </summary>
        [Description("P")]
        Pendente = 1,

        [Description("H")]
        Homologado = 2,

        [Description("A")]
        Alterado = 3
    }
}
