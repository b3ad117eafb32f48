// Part of the geocoding service stand-in: an address as the service answers it (the fields Dominio.Comum's
// Endereco reads).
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
    }
}
