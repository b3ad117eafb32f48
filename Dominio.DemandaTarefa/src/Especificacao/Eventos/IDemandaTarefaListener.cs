/*
 * Declares the callbacks a listener implements to react to demand and task events. New, changed
 * and deleted demands arrive as DemandaEvento, tasks as TarefaEvento, and each apontamento has its
 * own type.
 */
namespace Dominio.DemandaTarefa.Especificacao.Eventos
{
    using Contexto.DemandaTarefa.Entidades;
    using Dominio.DemandaTarefa.ObjetoValor.Eventos;

    public interface IDemandaTarefaListener
    {
        void AoReceberApontamentosDemanda(DemandaApontamento apontamento);

        void AoReceberNovasDemanda(DemandaEvento demanda);

        void AoReceberAlteracaoDemanda(DemandaEvento demanda);

        void AoReceberApontamentosTarefa(TarefaApontamento apontamento);

        void AoReceberAlteracaoTarefa(TarefaEvento tarefa);

        /// <summary>
        /// Despite its parameter name, this receives a whole TarefaEvento, as the alteration and
        /// exclusion callbacks do.
        /// </summary>
        void AoReceberNovaTarefa(TarefaEvento codigoTarefa);

        void AoReceberExclusaoDemanda(DemandaEvento demanda);

        void AoReceberExclusaoTarefa(TarefaEvento tarefa);
    }
}
