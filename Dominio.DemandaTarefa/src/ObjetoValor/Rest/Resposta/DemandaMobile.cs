/*
 * Base response shape for a demanda, exposing only its numeric Id.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class DemandaMobile
    {
        public long Id { get; set; }
    }
}
