using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    public enum ProcessadoFlagSetorRealizado
    {
        /// <summary>
        /// "T" marks Processado because "P" is already taken by Pendente.
        /// </summary>
        [Description("P")]
        Pendente = 1,

        [Description("T")]
        Processado = 2,

        [Description("R")]
        Reprocessando = 3,

        [Description("D")]
        Deletado = 4
    }
}
