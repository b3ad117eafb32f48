/*
 * Distinguishes Cliente from Referencia, each tagged with a one-letter Description code.
 */
using System.ComponentModel;

namespace Dominio.Setores.Enumeradores
{
    public enum TipoReferencia
    {
        [Description("C")]
        Cliente,

        [Description("R")]
        Referencia
    }
}
