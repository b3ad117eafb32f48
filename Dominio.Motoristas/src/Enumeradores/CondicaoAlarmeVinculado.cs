/*
 * Each member's Description holds its one-letter F or T code.
 */
using System.ComponentModel;

namespace Dominio.Motoristas.Enumeradores
{
    public enum CondicaoAlarmeVinculado
    {
        [Description("F")]
        NaoApagado = 0,

        [Description("T")]
        Apagado = 1
    }
}
