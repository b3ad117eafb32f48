/*
 * GCM message kinds. The Description text repeats the member name.
 */
using System.ComponentModel;

namespace InfraEstrutura.Gcm.Enumerador
{
    public enum TipoMensagemGcm
    {
        [Description("NovaMensagem")]
        NovaMensagem
    }
}
