using System.Collections.Generic;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;

namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Bairro aberto para edição de tarefas: os dados do bairro e as equipes vinculadas a ele.
    /// </summary>
    public class BairroEdicaoViewModel : BairroViewModel
    {
        public List<Equipe> Equipes { get; set; }
    }
}
