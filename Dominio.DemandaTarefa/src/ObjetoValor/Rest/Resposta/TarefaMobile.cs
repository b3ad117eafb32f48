/*
 * Base response shape for a tarefa, exposing only its numeric Id.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class TarefaMobile
    {
        public long Id { get; set; }
    }
}
