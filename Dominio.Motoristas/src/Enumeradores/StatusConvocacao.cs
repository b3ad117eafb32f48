using System.ComponentModel;

namespace Dominio.Motoristas.Enumeradores
{
    /// <summary>
    /// Stored as "I" or "V" through Description.
    /// </summary>
    public enum StatusConvocacao
    {
        [Description("I")]
        Invalida = 0,

        [Description("V")]
        Valida = 1
    }
}
