using System.ComponentModel;

namespace Contexto.RD.Tipos
{
    /// <summary>
    /// Enumerador com os dominios de identificadores da RD.
    /// </summary>
    public enum Identificadores
    {
        /// <summary>
        /// Identificador CD_MOTORISTA.
        /// </summary>
        [Description("MOT")]
        Motorista = 1,

        /// <summary>
        /// Identificador CD_SETOR.
        /// </summary>
        [Description("CD SETOR")]
        Setor,

        /// <summary>
        /// Flag de status que seleciona o motorista (o mesmo identificador MOT).
        /// </summary>
        [Description("MOT")]
        DadosSelecaoMotorista = Motorista
    }
}
