/*
 * Alarm categories numbered 0 to 3, each carrying a Description attribute with readable display
 * text.
 */
using System.ComponentModel;

namespace Contexto.ChatWeb.Tipos
{
    public enum TiposAlarmes
    {
        [Description("Alertas Criticos")]
        AlertasCriticos = 0,

        [Description("Alertas")]
        Alertas = 1,

        [Description("Chat")]
        Chat = 2,

        [Description("Chat em uso")]
        ChatEmUso = 3
    }
}
