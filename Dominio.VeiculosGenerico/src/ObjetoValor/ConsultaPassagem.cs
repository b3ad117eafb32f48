/*
 * Holds the inputs of a passage query: requesting user, time window, a point with a radius, and an
 * area.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class ConsultaPassagem
    {
        public AreaViewModel Area { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataFim { get; set; }
        public DateTime DataInicio { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Raio { get; set; }
    }
}
