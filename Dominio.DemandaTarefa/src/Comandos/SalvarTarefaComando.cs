/*
 * Command that pairs a TarefaOV with the code of the user saving it. The parameterless constructor
 * leaves Tarefa null and CodigoUsuario 0.
 */
using InfraEstrutura.Geral;
using Dominio.DemandaTarefa.ObjetoValor;

namespace Dominio.DemandaTarefa.Comandos
{
    public class SalvarTarefaComando : Comando
    {
        public TarefaOV Tarefa { get; set; }
        public int CodigoUsuario { get; set; }

        public SalvarTarefaComando() { }

        public SalvarTarefaComando(TarefaOV tarefa, int codigoUsuario)
        {
            Tarefa = tarefa;
            CodigoUsuario = codigoUsuario;
        }
    }
}
