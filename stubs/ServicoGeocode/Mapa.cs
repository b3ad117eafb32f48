// Part of the geocoding service stand-in: the places of its data file (streets, and cities with no street) and the
// look-ups the service answers from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ServicoGeocode
{
    public class Mapa
    {
        private const double RaioTerraMetros = 6371000;
        private const int PassosRota = 10;

        private readonly List<Endereco> _lugares;

        /// <summary>
        /// Lines "Rua;Numero;Bairro;Cidade;Estado;Cep;Latitude;Longitude" after a header line.
        /// </summary>
        public Mapa(IEnumerable<string> linhas)
        {
            _lugares = linhas.Skip(1).Where(l => l.Trim().Length > 0).Select(l => l.Split(';')).Select(c => new Endereco
            {
                Rua = c[0], Numero = c[1], Bairro = c[2], Cidade = c[3], Estado = c[4], Cep = c[5],
                Latitude = double.Parse(c[6], CultureInfo.InvariantCulture),
                Longitude = double.Parse(c[7], CultureInfo.InvariantCulture)
            }).ToList();
        }

        /// <summary>
        /// The street whose name is all in the text, preferring the one whose district, city and state are in it too;
        /// a number in the text becomes its number. Null when no street is named.
        /// </summary>
        public Endereco Geocode(string texto)
        {
            var termos = Termos(texto);
            var lugar = _lugares.Where(l => l.Rua.Length > 0 && Termos(l.Rua).All(termos.Contains))
                .OrderByDescending(l => Termos(l.Bairro + " " + l.Cidade + " " + l.Estado).Count(termos.Contains))
                .FirstOrDefault();
            if (lugar == null)
                return null;
            var numero = termos.FirstOrDefault(t => t.All(char.IsDigit));
            return Copia(lugar, numero ?? lugar.Numero);
        }

        /// <summary>
        /// The city whose name is all in the text, or null.
        /// </summary>
        public Endereco Cidade(string texto)
        {
            var termos = Termos(texto);
            return _lugares.FirstOrDefault(l => l.Rua.Length == 0 && Termos(l.Cidade).All(termos.Contains));
        }

        /// <summary>
        /// The places where each word of the text begins a word of the place (streets first).
        /// </summary>
        public List<Endereco> Sugestoes(string texto)
        {
            var termos = Termos(texto);
            return _lugares.Where(l => termos.Count > 0 && termos.All(t => Termos(string.Join(" ", l.Rua, l.Bairro, l.Cidade, l.Estado)).Any(p => p.StartsWith(t))))
                .OrderBy(l => l.Rua.Length == 0).ToList();
        }

        /// <summary>
        /// The street nearest to the point.
        /// </summary>
        public Endereco MaisProximo(double latitude, double longitude)
        {
            return _lugares.Where(l => l.Rua.Length > 0).OrderBy(l => Distancia(latitude, longitude, l.Latitude, l.Longitude)).First();
        }

        /// <summary>
        /// The points of the straight line from origin to destination, in equal steps.
        /// </summary>
        public static List<PontoRota> Rota(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            var pontos = new List<PontoRota>();
            double total = 0;
            for (int i = 0; i <= PassosRota; i++)
            {
                var ponto = new PontoRota
                {
                    Y = latitude1 + (latitude2 - latitude1) * i / PassosRota,
                    X = longitude1 + (longitude2 - longitude1) * i / PassosRota
                };
                if (i > 0)
                {
                    var anterior = pontos[i - 1];
                    ponto.Distancia = Distancia(anterior.Y, anterior.X, ponto.Y, ponto.X);
                    total += ponto.Distancia.Value;
                    ponto.DistanciaTotal = total;
                }
                pontos.Add(ponto);
            }
            return pontos;
        }

        private static Endereco Copia(Endereco lugar, string numero)
        {
            return new Endereco
            {
                Rua = lugar.Rua, Numero = numero, Bairro = lugar.Bairro, Cidade = lugar.Cidade, Estado = lugar.Estado,
                Cep = lugar.Cep, Latitude = lugar.Latitude, Longitude = lugar.Longitude
            };
        }

        /// <summary>
        /// Haversine distance in metres.
        /// </summary>
        private static double Distancia(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            double Radianos(double graus) => graus * Math.PI / 180;
            var dLat = Radianos(latitude2 - latitude1);
            var dLng = Radianos(longitude2 - longitude1);
            var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Radianos(latitude1)) * Math.Cos(Radianos(latitude2)) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 2 * RaioTerraMetros * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>
        /// The words of a text, in lower case and without accents.
        /// </summary>
        private static List<string> Termos(string texto)
        {
            var semAcentos = new string((texto ?? "").Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
            return semAcentos.ToLowerInvariant().Split(semAcentos.Where(c => !char.IsLetterOrDigit(c)).Distinct().ToArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
