/*
 * Reincidente is 0 yet maps to T, the PermitirConvocacao code that allows convocação.
 */
using System.ComponentModel;

namespace Dominio.Motoristas.Enumeradores
{
    public enum TipoReincidencia
    {
        [Description("T")]
        Reincidente = 0,

        [Description("F")]
        NaoReincidente = 1
    }
}
