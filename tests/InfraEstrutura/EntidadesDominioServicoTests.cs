using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Contexto.Comum.Tipos;
using InfraEstrutura.ServidorDados;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using Xunit;

namespace Enterprise.Tests.InfraEstrutura
{
    /// <summary>
    /// Against the Firebird database that servidores.sh makes from the schema.
    /// </summary>
    public class EntidadesDominioServicoTests
    {
        [Fact]
        public void Comando_GravaLinhasQueAConsultaLeComFiltroOData()
        {
            // A unique mark in Url separates this run's rows from rows left by earlier runs.
            var marca = Guid.NewGuid().ToString("N");
            // The rows are read only after this command is disposed, through a separate reading
            // context.
            using (var comando = new ComandoEntidadesDominioServico<ContextoComum>(new ServidorDadosDominioContextoComando<ContextoComum>(new ContextoComum())))
            {
                comando.Adicionar(new EventoLogin { CodigoUsuario = 7, Url = marca + "/a", DataEvento = DateTime.Now, Sumarizado = TiposLogicos.False });
                comando.Adicionar(new EventoLogin { CodigoUsuario = 8, Url = marca + "/b", DataEvento = DateTime.Now, Sumarizado = TiposLogicos.True });
            }

            // Both rows match the mark, so the user filter must leave only the one for user 8.
            var requisicao = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/EventoLogin?$filter=startswith(Url,'" + marca + "') and CodigoUsuario eq 8");
            var opcoes = new ODataQueryOptions(new ODataQueryContext(typeof(EventoLogin)), requisicao);
            using (var consulta = new ConsultaEntidadesDominioServico<ContextoComum>(new ServidorDadosDominioContextoLeitura<ContextoComum>(new ContextoComum())))
            {
                var lidos = consulta.CarregarPorODataQuery<EventoLogin>(opcoes).ToList();

                var lido = Assert.Single(lidos);
                Assert.Equal(marca + "/b", lido.Url);
                Assert.Equal(TiposLogicos.True, lido.Sumarizado);
                // Codigo is never set here, so a positive value shows the database assigned it on
                // insert.
                Assert.True(lido.Codigo > 0);
            }
        }
    }
}
