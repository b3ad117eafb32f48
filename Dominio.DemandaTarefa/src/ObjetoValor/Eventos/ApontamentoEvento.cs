/*
 * Carries an apontamento's numeric code and its status text as an event payload.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
    public class ApontamentoEvento
    {
        public int Codigo { get; set; }

        public string Status { get; set; }

    }
}
