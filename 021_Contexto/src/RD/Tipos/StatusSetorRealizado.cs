using System.ComponentModel;

namespace Contexto.RD.Tipos
{
    /// <summary>
    /// DM_STATUS | GRC.T_SETOR_REALIZADO
    /// </summary>
    public enum StatusSetorRealizado
    {
        /// <summary>
        /// P
        /// </summary>
        [Description("P")]
        Pendente = 1,

        /// <summary>
        /// H
        /// </summary>
        [Description("H")]
        Homologado = 2,

        /// <summary>
        /// A
        /// </summary>
        [Description("A")]
        Alterado = 3
    }
}
