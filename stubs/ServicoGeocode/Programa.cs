// Stand-in for the outside geocoding HTTP service that Dominio.Comum calls (the DalnoliaGeocodeApiUrl setting),
// which cannot be had: a console program listening on http://127.0.0.1:10161/ (another address may be given as the
// first argument, another data file as the second). It answers GET {url}/Map/{service}/... from the places of
// Lugares.csv, kept beside it, in the JSON the callers read:
//   Geocode/{address}, Cidade/{city}: the place named in the text, or null;
//   GeocodeAutoComplete/{text}: the places whose words begin with the words of the text;
//   GeocodeReverso/{lat},{lng}: the street nearest to the point;
//   Rota/{lat1},{lng1};{lat2},{lng2}: the points of the straight line between the two.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace ServicoGeocode
{
    public static class Programa
    {
        public static void Main(string[] args)
        {
            var endereco = args.Length > 0 ? args[0] : "http://127.0.0.1:10161/";
            var arquivo = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lugares.csv");
            var mapa = new Mapa(File.ReadAllLines(arquivo, Encoding.UTF8));
            var ouvinte = new HttpListener();
            ouvinte.Prefixes.Add(endereco);
            ouvinte.Start();
            Console.WriteLine("ServicoGeocode: " + endereco);

            while (ouvinte.IsListening)
            {
                var contexto = ouvinte.GetContext();
                ThreadPool.QueueUserWorkItem(x => Atender(contexto, mapa));
            }
        }

        private static void Atender(HttpListenerContext contexto, Mapa mapa)
        {
            var situacao = 200;
            string texto;
            try
            {
                // /Map/{service}/{route}/{argument}: the argument may hold further slashes
                var partes = contexto.Request.Url.AbsolutePath.Split(new[] { '/' }, 5, StringSplitOptions.RemoveEmptyEntries);
                if (partes.Length < 4 || partes[0] != "Map")
                    throw new ArgumentException("caminho desconhecido: " + contexto.Request.Url.AbsolutePath);
                texto = JsonConvert.SerializeObject(Responder(mapa, partes[2], Uri.UnescapeDataString(partes[3])));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                situacao = ex is ArgumentException ? 404 : 400;
                texto = ex.Message;
            }

            try
            {
                var corpo = Encoding.UTF8.GetBytes(texto);
                contexto.Response.StatusCode = situacao;
                contexto.Response.ContentType = situacao == 200 ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
                contexto.Response.ContentLength64 = corpo.Length;
                contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                contexto.Response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                contexto.Response.Abort();
            }
        }

        private static object Responder(Mapa mapa, string rota, string argumento)
        {
            switch (rota)
            {
                case "Geocode":
                    return mapa.Geocode(argumento);
                case "Cidade":
                    return mapa.Cidade(argumento);
                case "GeocodeAutoComplete":
                    return mapa.Sugestoes(argumento);
                case "GeocodeReverso":
                    var ponto = Coordenadas(argumento);
                    return mapa.MaisProximo(ponto[0], ponto[1]);
                case "Rota":
                    var pontos = argumento.Split(';').Select(Coordenadas).ToArray();
                    return Mapa.Rota(pontos[0][0], pontos[0][1], pontos[pontos.Length - 1][0], pontos[pontos.Length - 1][1]);
                default:
                    throw new ArgumentException("rota desconhecida: " + rota);
            }
        }

        /// <summary>
        /// "lat,lng" in invariant notation.
        /// </summary>
        private static double[] Coordenadas(string texto)
        {
            return texto.Split(',').Select(c => double.Parse(c, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
