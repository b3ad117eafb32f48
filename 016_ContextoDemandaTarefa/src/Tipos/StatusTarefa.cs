using System.ComponentModel;

namespace Contexto.DemandaTarefa.Tipos
{
    /// <summary>
    /// Task numbering differs from StatusDemanda: Finalizada is 5 here but 7 there, so never cast
    /// one enum to the other.
    /// </summary>
    public enum StatusTarefa
    {
        [Description("NAO ATRIBUIDA")]
        NaoAtribuida = 1,

        [Description("DELETADA")]
        Deletada = 2,

        [Description("AGENDADA")]
        Agendada = 3,

        [Description("EM ANDAMENTO")]
        EmAndamento = 4,

        [Description("FINALIZADA")]
        Finalizada = 5,

        [Description("APROVADA")]
        Aprovada = 6
    }
}
