using System.Collections.Generic;

namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Bairros de uma região, com o total de tarefas agendadas neles.
    /// </summary>
    public class RegiaoViewModel
    {
        public int QuantidadeTarefasAgendadas { get; set; }
        public List<BairroViewModel> Bairros { get; set; }
    }
}
