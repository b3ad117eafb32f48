namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Totais das tarefas de uma forma: agendadas e em andamento.
    /// </summary>
    public class DetalhesTarefaViewModel
    {
        public int QuantidadeAgendadas { get; set; }
        public int QuantidadeAndamento { get; set; }
    }
}
