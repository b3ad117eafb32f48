/*
 * Command that carries a list of TarefaOV items to send. The parameterless constructor leaves
 * Tarefas null until it is assigned.
 */
using InfraEstrutura.Geral;
using Dominio.DemandaTarefa.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.Comandos
{
    public class EnviarTarefasComando : Comando
    {
        public List<TarefaOV> Tarefas { get; set; }

        public EnviarTarefasComando() { }

        public EnviarTarefasComando(List<TarefaOV> tarefas)
        {
            Tarefas = tarefas;
        }
    }
}
