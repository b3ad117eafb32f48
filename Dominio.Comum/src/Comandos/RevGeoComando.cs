/*
 * Command carrying a latitude, a longitude and an Endereco, all set by the constructor and
 * writable afterwards.
 */
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Geral;

namespace Dominio.Comum.Comandos
{
    public class RevGeoComando : Comando
    {
        /// <summary>
        /// Latitude comes first in the parameter list, so callers pass (lat, lng).
        /// </summary>
        public RevGeoComando(double lat, double lng, Endereco end)
        {
            Longitude = lng;
            Latitude = lat;
            Endereco = end;
        }

        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public Endereco Endereco { get; set; }
    }
}
