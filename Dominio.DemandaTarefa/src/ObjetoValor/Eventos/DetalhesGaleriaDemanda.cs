/*
 * Holds the details of one demanda gallery photo: its own code, the apontamento it belongs to, a
 * timestamp, date and hour strings, address, integer coordinates, URL and photo code.
 */
using System;

namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
    public class DetalhesGaleriaDemanda
    {
        public int Codigo { get; set; }

        public int CodigoApontamentoDemanda { get; set; }

        public DateTime Data { get; set; }

        public string DataFoto { get; set; }

        public string HoraFoto { get; set; }

        public string Endereco { get; set; }

        public int Latitude { get; set; }

        public int Longitude { get; set; }

        public string Url { get; set; }

        public int CodigoFoto { get; set; }
    }
}
