using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using FirebirdSql.Data.FirebirdClient;

namespace Enterprise.Tests.Site
{
    /// <summary>
    /// The running data server (test.sh starts it with start.sh), called as a browser calls it: one cookie
    /// jar, signed in by its first request; and the database it reads, for the rows a test puts in.
    /// </summary>
    internal static class SiteTeste
    {
        public static readonly string Endereco = Environment.GetEnvironmentVariable("SITE_TESTE") ?? "http://127.0.0.1:8080/";

        private static readonly Lazy<HttpClient> Cliente = new Lazy<HttpClient>(() => new HttpClient(
            new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
        { BaseAddress = new Uri(Endereco), Timeout = TimeSpan.FromMinutes(5) });

        public static HttpResponseMessage Get(string caminho) => Cliente.Value.GetAsync(caminho).Result;

        public static HttpResponseMessage Post(string caminho, params string[] camposEValores) =>
            Cliente.Value.PostAsync(caminho, new FormUrlEncodedContent(Enumerable.Range(0, camposEValores.Length / 2)
                .Select(i => new KeyValuePair<string, string>(camposEValores[2 * i], camposEValores[2 * i + 1])))).Result;

        public static HttpResponseMessage Post(string caminho, HttpContent conteudo) => Cliente.Value.PostAsync(caminho, conteudo).Result;

        public static HttpResponseMessage Enviar(HttpRequestMessage pedido) => Cliente.Value.SendAsync(pedido).Result;

        public static string Texto(this HttpResponseMessage resposta) => resposta.Content.ReadAsStringAsync().Result;

        /// <summary>Runs one parameterised statement (@p0, @p1, ...) and gives the first column of its first row.</summary>
        public static object Sql(string sql, params object[] valores)
        {
            using (var conexao = new FbConnection(ConfigurationManager.ConnectionStrings["ServidorDadosContexto"].ConnectionString))
            using (var comando = new FbCommand(sql, conexao))
            {
                for (var i = 0; i < valores.Length; i++)
                    comando.Parameters.AddWithValue("@p" + i, valores[i] ?? DBNull.Value);
                conexao.Open();
                return comando.ExecuteScalar();
            }
        }
    }
}
