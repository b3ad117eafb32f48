// Part of the geocoding service stand-in: an address as the service answers it (the fields Dominio.Comum's
// Endereco reads).
using System.Linq;

namespace ServicoGeocode
{
    public class Endereco
    {
        public string Rua { get; set; }
        public string Numero { get; set; }
        public string Cep { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        public string Bairro { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// The place in one line, as a suggestion is listed: "Rua, Numero, Bairro, Cidade - Estado" (its non-empty parts).
        /// </summary>
        public string Descricao =>
            string.Join(", ", new[] { Rua, Numero, Bairro, Cidade }.Where(p => !string.IsNullOrEmpty(p))) + (string.IsNullOrEmpty(Estado) ? "" : " - " + Estado);
    }
}
