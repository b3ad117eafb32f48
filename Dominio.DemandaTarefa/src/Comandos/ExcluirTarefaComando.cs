/*
 * Command that names the task to delete by its integer code and carries nothing else.
 */
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class ExcluirTarefaComando : Comando
    {
        public ExcluirTarefaComando(int codigoTarefa)
        {
            CodigoTarefa = codigoTarefa;
        }
        public int CodigoTarefa { get; set; }
    }
}
