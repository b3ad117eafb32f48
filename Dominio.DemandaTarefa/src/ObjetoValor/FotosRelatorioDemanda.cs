/*
 * Describes one demand photo for a report, with its date already held as text, unlike the DateTime
 * in FotosRelatorioTarefa.
 */
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class FotosRelatorioDemanda
    {
        public int Codigo { get; set; }
        public int CodigoDemanda { get; set; }
        public string Data { get; set; }
        public string Url { get; set; }
        public string Endereco { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
