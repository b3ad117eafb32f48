using System.ComponentModel;

namespace Contexto.RD.Tipos
{
    /// <summary>
    /// Enum TipoCriacao Utilizado na tabela GRC.T_SETOR_REALIZADO
    /// </summary>
    public enum TipoCriacao
    {
        /// <summary>
        /// Automatico "A"
        /// </summary>
        [Description("A")]
        Automatico = 1,

        /// <summary>
        /// Manual     "M"
        /// </summary>
        [Description("M")]
        Manual = 2
    }
}
