using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Http;
using Enterprise.Tests.Site;
using InfraEstrutura.ActiveMQ;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNet.SignalR.Client.Transports;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.CanaisAoVivo
{
    /// <summary>
    /// The live channels of the running site: a SignalR client signed in by the site's first request connects
    /// by long polling, and a vehicle status put on the topic the sector observers read reaches it as a push.
    /// </summary>
    public class CanaisAoVivoTests
    {
        [Theory]
        [InlineData("TunelSetores")]
        [InlineData("TunelSetoresShape")]
        public void StatusDoVeiculoLidoDaFilaChegaAoClienteConectadoAoTunel(string tunel)
        {
            var cookies = new CookieContainer();
            using (var navegador = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { Timeout = TimeSpan.FromMinutes(5) })
                navegador.GetAsync(SiteTeste.Endereco).Result.EnsureSuccessStatusCode();

            var recebidas = new BlockingCollection<string>();
            using (var conexao = new Connection(SiteTeste.Endereco + tunel) { CookieContainer = cookies })
            {
                conexao.Received += recebidas.Add;
                Assert.True(conexao.Start(new LongPollingTransport()).Wait(TimeSpan.FromMinutes(2)));

                int codigoVeiculo = 500000 + new Random().Next(100000);
                using (var produtor = Produtor.CreateInstance(TipoMQ.DBClientStatus))
                    produtor.SendMessage("[{\"CodigoVeiculo\":" + codigoVeiculo + ",\"Conectado\":\"S\",\"Ignicao\":\"N\"}]");

                string mensagem;
                do
                    Assert.True(recebidas.TryTake(out mensagem, TimeSpan.FromSeconds(30)), "nenhum push do status em " + tunel);
                while (!JToken.Parse(mensagem).SelectTokens("Mensagem[*].CodigoVeiculo").Any(codigo => (int)codigo == codigoVeiculo));
            }
        }
    }
}
