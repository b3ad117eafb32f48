/*
 * Lists the demand statuses as the numbers 1 through 8, each with a Description text, plus aliases
 * that reuse the same numbers under other names.
 */
using System.ComponentModel;

namespace Contexto.DemandaTarefa.Tipos
{
    /// <summary>
    /// No member has the value 0, so default(StatusDemanda) or a field left unset holds 0, which
    /// matches no name and has no Description.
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
        Aprovada = 8,

        // Nomes com que o domínio de demandas e tarefas chama os mesmos valores.
        [Description("DELETADA")]
        Cancelada = Deletada,
        [Description("EM ANDAMENTO")]
        Executada = EmAndamento,
        [Description("FINALIZADA")]
        Concluida = Finalizada,
        [Description("FINALIZADA")]
        Concluída = Finalizada,
        [Description("ABERTA")]
        Agendada = Aberta,
        [Description("ABERTA")]
        Coletora = Aberta,
        [Description("NAO ATRIBUIDA")]
        Pendente = NaoAtribuida,
        [Description("EM ANDAMENTO")]
        EmCampo = EmAndamento,
        [Description("DEVOLVIDA")]
        Pausada = Devolvida,
        [Description("FINALIZADA")]
        PENDENTE_APROVACAO = Finalizada,
        [Description("EM ANDAMENTO")]
        EM_EXECUCAO = EmAndamento,
        [Description("ABERTA")]
        AGUARDANDO_EXECUCAO = Aberta,
        [Description("NAO ATRIBUIDA")]
        NAO_INICIADA = NaoAtribuida,
        [Description("APROVADA")]
        APROVADA = Aprovada
    }
}
