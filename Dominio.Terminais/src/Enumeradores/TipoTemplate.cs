/*
 * Template kinds numbered 0 to 3, each with a Description text; only RODOVIARIOCOMPLETO's
 * description differs from its member name.
 */
using System.ComponentModel;

namespace Dominio.Terminais.Enumeradores
{
    public enum TipoTemplate
    {
        [Description("URBANO")]
        URBANO = 0,

        [Description("RODOVIARIO")]
        RODOVIARIO = 1,

        [Description("FRETAMENTO")]
        FRETAMENTO = 2,

        [Description("RODOVIÁRIO - COMPLETO")]
        RODOVIARIOCOMPLETO = 3
    }
}
