/*
 * Lists the task statuses as the numbers 1 through 6 with Description texts, plus aliases sharing
 * those numbers.
 */
using System.ComponentModel;

namespace Contexto.DemandaTarefa.Tipos
{
    public enum StatusTarefa
    {
        [Description("NAO ATRIBUIDA")]
        NaoAtribuida = 1,

        [Description("DELETADA")]
        Deletada = 2,

        /// <summary>
        /// From 3 on, the numbering differs from StatusDemanda. Here 3 is AGENDADA, but for a
        /// demand it is ABERTA; 5 is FINALIZADA here but DEVOLVIDA there. Casting one enum to the
        /// other through its number therefore changes the status.
        /// </summary>
        [Description("AGENDADA")]
        Agendada = 3,

        [Description("EM ANDAMENTO")]
        EmAndamento = 4,

        [Description("FINALIZADA")]
        Finalizada = 5,

        [Description("APROVADA")]
        Aprovada = 6,

        // Nomes com que o domínio de demandas e tarefas chama os mesmos valores.
        [Description("DELETADA")]
        Excluida = Deletada,
        [Description("EM ANDAMENTO")]
        Executada = EmAndamento,
        [Description("DELETADA")]
        Cancelada = Deletada,
        [Description("NAO ATRIBUIDA")]
        Pendente = NaoAtribuida,
        [Description("EM ANDAMENTO")]
        EmCampo = EmAndamento,
        /// <summary>
        /// Pausada is the number 3, so a paused task and a scheduled one cannot be told apart once
        /// stored.
        /// </summary>
        [Description("AGENDADA")]
        Pausada = Agendada,
        [Description("FINALIZADA")]
        TerminadaNormalmente = Finalizada,
        [Description("DELETADA")]
        Encerrada = Deletada,
        [Description("NAO ATRIBUIDA")]
        EmEspera = NaoAtribuida
    }
}
