using System.ComponentModel;

namespace Contexto.RD.Tipos
{
    /// <summary>
    /// FlagProcessado - SetorRealizado
    /// </summary>
    public enum ProcessadoFlagSetorRealizado
    {
        /// <summary>
        /// P
        /// </summary>
        [Description("P")]
        Pendente = 1,

        /// <summary>
        /// T
        /// </summary>
        [Description("T")]
        Processado = 2,

        /// <summary>
        ///  R
        /// </summary>
        [Description("R")]
        Reprocessando = 3,

        /// <summary>
        /// D
        /// </summary>
        [Description("D")]
        Deletado = 4
    }
}
