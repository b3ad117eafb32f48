/*
 * Runs MontaQueryComOData against an in-memory list of four Linha rows, with ODataQueryOptions
 * built from a request URI. The tests check which codes come back and in what order, for
 * Repositorio and, in the paging test, also for RepositorioLeitura and RepositorioLeituraDominio.
 */
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using Xunit;

namespace Enterprise.Tests.InfraEstruturaGeral
{
    public class RepositorioTests
    {
        public class Linha
        {
            public int Codigo { get; set; }
            public string Nome { get; set; }
        }

        /// <summary>
        /// The codes are stored out of order, so any order in a result comes from the query. Sorted
        /// by Nome they read Aeroporto 3, Bairro 2, Centro 1, Zona Sul 4.
        /// </summary>
        private static readonly List<Linha> Linhas = new List<Linha>
        {
            new Linha { Codigo = 3, Nome = "Aeroporto" },
            new Linha { Codigo = 1, Nome = "Centro" },
            new Linha { Codigo = 4, Nome = "Zona Sul" },
            new Linha { Codigo = 2, Nome = "Bairro" }
        };

        private static List<int> Consultar(string query)
        {
            var requisicao = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/Linha?" + query);
            var opcoes = new ODataQueryOptions(new ODataQueryContext(typeof(Linha)), requisicao);
            // Null is passed to the constructor. The third argument is the property used to order
            // rows when the request has no $orderby.
            var resultado = new Repositorio<Linha>(null).MontaQueryComOData(Linhas.AsQueryable(), opcoes, "Codigo");
            return resultado.Cast<Linha>().Select(l => l.Codigo).ToList();
        }

        [Fact]
        public void MontaQueryComOData_AplicaFiltroEOrdenacaoDaRequisicao()
        {
            // The filter keeps 3, 4 and 2. Sorting by Nome descending gives Zona Sul 4, Bairro 2,
            // Aeroporto 3.
            Assert.Equal(new[] { 4, 2, 3 }, Consultar("$filter=Codigo gt 1&$orderby=Nome desc"));
        }

        [Fact]
        public void MontaQueryComOData_SemOrderByOrdenaPelaPropriedadePadrao()
        {
            // The filter drops 2. With no $orderby the order falls back to Codigo ascending,
            // giving 1, 3, 4.
            Assert.Equal(new[] { 1, 3, 4 }, Consultar("$filter=Codigo ne 2"));
        }

        [Fact]
        public void MontaQueryComOData_FiltraEOrdenaAntesDePaginar()
        {
            // The filter leaves 3, 4 and 2, which sorted by Codigo is 2, 3, 4; skip 1 and top 1
            // then leave 3. If paging ran first, on the raw order 3, 1, 4, 2 it would pick 1, and
            // the filter would then drop it.
            var requisicao = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/Linha?$filter=Codigo gt 1&$skip=1&$top=1");
            var opcoes = new ODataQueryOptions(new ODataQueryContext(typeof(Linha)), requisicao);
            var resultados = new[]
            {
                new Repositorio<Linha>(null).MontaQueryComOData(Linhas.AsQueryable(), opcoes, "Codigo"),
                new RepositorioLeitura<Linha>(null).MontaQueryComOData(Linhas.AsQueryable(), opcoes, "Codigo"),
                new RepositorioLeituraDominio<Linha, object>(null).MontaQueryComOData(Linhas.AsQueryable(), opcoes, "Codigo")
            };
            foreach (var resultado in resultados)
                Assert.Equal(new[] { 3 }, resultado.Cast<Linha>().Select(l => l.Codigo).ToList());
        }
    }
}
