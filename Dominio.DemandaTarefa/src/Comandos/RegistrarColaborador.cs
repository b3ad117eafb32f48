/*
 * Two commands that each pair collaborator data with a collaborator name: one wraps
 * ColaboradoresDemanda for a demand, the other ColaboradoresTarefa for a task.
 */
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class RegistrarColaboradorDemandaComando : Comando
    {
        /// <summary>
        /// Both arguments are stored as given, with no null check.
        /// </summary>
        public RegistrarColaboradorDemandaComando(ColaboradoresDemanda colaboradoresDemanda, string nomeColaborador)
        {
            ColaboradoresDemanda = colaboradoresDemanda;
            NomeColaborador = nomeColaborador;
        }

        public string NomeColaborador { get; set; }

        public ColaboradoresDemanda ColaboradoresDemanda { get; set; }
    }

    /// <summary>
    /// This is the task counterpart of the class above and has the same shape: the collaborator
    /// data plus the name passed alongside it.
    /// </summary>
    public class RegistrarColaboradorTarefaComando : Comando
    {
        public RegistrarColaboradorTarefaComando(ColaboradoresTarefa colaboradoresTarefa, string nomeColaborador)
        {
            ColaboradoresTarefa = colaboradoresTarefa;
            NomeColaborador = nomeColaborador;
        }

        public string NomeColaborador { get; set; }

        public ColaboradoresTarefa ColaboradoresTarefa { get; set; }
    }
}
