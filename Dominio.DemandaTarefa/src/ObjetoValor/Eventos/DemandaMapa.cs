/*
 * Places a demanda on a map using double latitude and longitude values.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
    public class DemandaMapa
    {
        public int CodigoDemanda { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

    }
}
