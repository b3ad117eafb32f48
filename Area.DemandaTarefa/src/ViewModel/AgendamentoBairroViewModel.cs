using System.Collections.Generic;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Equipes de um bairro e as tarefas ainda pendentes nele.
    /// </summary>
    public class AgendamentoBairroViewModel
    {
        public List<Equipe> Equipes { get; set; }
        public List<TarefaOV> Tarefas { get; set; }
    }
}
