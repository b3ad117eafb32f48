/*
 * Holds one recorded point of a vehicle's passage, with its identification, time, coordinates,
 * speed and odometer values.
 */
using Area.Comum.Util;
using System;

namespace Dominio.Veiculos.ObjetoValor
{
    public class HistoricoPassagem
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public DateTime? DataHora { get; set; }

        public string Descricao { get; set; }

        public string Identificador { get; set; }

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public string Placa { get; set; }

        public int TipoVeiculo { get; set; }

        public int? Velocidade { get; set; }

        public bool Parado { get; set; }

        public double HodometroSobra { get; set; }

        public double Hodometro { get; set; }

        public Posicao Posicao()
        {
            // Builds a new Posicao on each call by dividing the coordinates by one million, and a
            // missing coordinate becomes 0. For example, a Latitude of -22900000 with no Longitude
            // gives (-22.9, 0).
            return new Posicao(Latitude.HasValue ? Latitude.Value / 1000000d : 0, Longitude.HasValue ? Longitude.Value / 1000000d : 0);
        }
    }
}
