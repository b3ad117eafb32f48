using System.Collections.Generic;
using System.Runtime.Caching;
using System.Net;
using System.Web.Mvc;
using Enterprise.Tests.Site;
using Xunit;

namespace Enterprise.Tests.Jobs
{
    /// <summary>ServidorDados: its home page, cache manager and the terminals synoptic (index, reset).</summary>
    public class ServidorDadosTests
    {
        [Fact]
        public void GerenciadorCache_ListaAsEntradasComOTamanhoDasListas()
        {
            // MemoryCache.Default is shared by the whole process. The H8_ prefix keeps these keys
            // apart from entries the system itself stores.
            MemoryCache.Default.Set("H8_LISTA", new List<int> { 1, 2, 3 }, new CacheItemPolicy());
            MemoryCache.Default.Set("H8_OBJETO", new object(), new CacheItemPolicy());

            var pagina = (ViewResult)Telas.Controller<global::ServidorDados.Controllers.HomeController>().CacheManager();

            var itens = (Dictionary<string, string>)pagina.ViewBag.ListaItens;
            // A list is shown by its count, 3 here. Any other object is shown as "Diferente de
            // lista".
            Assert.Equal("3", itens["H8_LISTA"]);
            Assert.Equal("Diferente de lista", itens["H8_OBJETO"]);
        }

        [Fact]
        public void SinoticoTerminais_Reset_InformaOsHandlersReiniciados()
        {
            var resposta = Telas.Json(Telas.Controller<global::ServidorDados.Controllers.SinoticoTerminaisController>().Reset());

            // Only the prefix is checked, because the number of handlers restarted varies.
            Assert.StartsWith("Total de Handlers reiniciados: ", (string)resposta);
        }

        [Theory]
        [InlineData("", "<title>Home Page - ServidorDados</title>")]
        [InlineData("SinoticoTerminais/Index", "/SinoticoTerminais/Reset")]
        public void PaginaInicialESinoticoTerminais_AbremNoSite(string caminho, string esperado)
        {
            var resposta = SiteTeste.Get(caminho);

            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains(esperado, resposta.Texto());
        }
    }
}
