/*
 * Collection kinds are tagged with short Description codes. Coleta is 0, so it is the default
 * value.
 */
using System.ComponentModel;

namespace Dominio.EditorRotas.Enumeradores
{
    public enum TipoColeta
    {
        [Description("DS")]
        Coleta = 0,
        [Description("DM")]
        Manual = 1,
        [Description("DN")]
        Deslocamento = 2
    }
}
