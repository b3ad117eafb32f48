using System.ComponentModel;

namespace Contexto.DemandaTarefa.Tipos
{
    /// <summary>
    /// Values start at 1, so a zero stored value matches no member; the numbers are persisted, so
    /// existing ones must not be renumbered.
    /// </summary>
    public enum StatusDemanda
    {
        [Description("NAO ATRIBUIDA")]
        NaoAtribuida = 1,

        [Description("DELETADA")]
        Deletada = 2,

        [Description("ABERTA")]
        Aberta = 3,

        [Description("EM ANDAMENTO")]
        EmAndamento = 4,

        [Description("DEVOLVIDA")]
        Devolvida = 5,

        [Description("INVALIDA")]
        Invalida = 6,

        [Description("FINALIZADA")]
        Finalizada = 7,

        [Description("APROVADA")]
        Aprovada = 8
    }
}
