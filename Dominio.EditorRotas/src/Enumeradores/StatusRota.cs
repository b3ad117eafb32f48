/*
 * Route states carry display labels in Description attributes. ATIVA is 0, so an unset StatusRota
 * field reads as ATIVA.
 */
using System.ComponentModel;

namespace Dominio.EditorRotas.Enumeradores
{
    public enum StatusRota
    {
        [Description("Ativa")]
        ATIVA = 0,
        [Description("Completa")]
        COMPLETA = 1,
        [Description("Incompleta")]
        INCOMPLETA = 2,
        [Description("Sem Rota")]
        SEM_ROTA = 3,
        [Description("Inativa")]
        INATIVA = 4,
    }
}
