/*
 * Numbers the kinds of change: 0 for supporting data, 1 to 3 for inserting, updating and deleting
 * a demand, and 4 to 6 for the same on a task. The aliases reuse these numbers.
 */
namespace Contexto.DemandaTarefa.Tipos
{
    public enum TiposInformacoesModificadas
    {
        DadosApoio = 0,
        InsercaoDemanda = 1,
        AlteracaoDemanda = 2,
        ExclusaoDemanda = 3,
        InsercaoTarefa = 4,
        AlteracaoTarefa = 5,
        ExclusaoTarefa = 6,
        // Nomes com que o domínio de demandas e tarefas chama os mesmos valores.
        DadoApoio = DadosApoio,
        Demanda_Add = InsercaoDemanda,
        Demanda_Update = AlteracaoDemanda,
        Demanda_Delete = ExclusaoDemanda,
        DemandaExclusao = ExclusaoDemanda,
        Tarefa_Add = InsercaoTarefa,
        TarefaAdicionar = InsercaoTarefa,
        TarefaAtualizar = AlteracaoTarefa,
        TarefaRemover = ExclusaoTarefa,
        TarefaExclusao = ExclusaoTarefa,
        /// <summary>
        /// Tarefa equals 6, so a value written as Tarefa cannot be told apart from ExclusaoTarefa.
        /// </summary>
        Tarefa = ExclusaoTarefa
    }
}
