using Dalnolia.Core.Persistence.Redis;
using System;
using Xunit;

namespace Enterprise.Tests.Dalnolia
{
    /// <summary>
    /// Against the Redis server that servidores.sh starts on 127.0.0.1.
    /// </summary>
    public class PersistenceRedisTests
    {
        public class Posicao
        {
            public int Veiculo { get; set; }
            public string Endereco { get; set; }
        }

        [Fact]
        public void HashAdd_GuardaOValorQueHashGetDevolve()
        {
            // Each run uses a fresh key, so runs never share a hash.
            var conjunto = "teste:" + Guid.NewGuid().ToString("N");
            using (var redis = new PersistenceRedis("127.0.0.1", 6379))
            {
                redis.HashAdd(conjunto, "10", new Posicao { Veiculo = 10, Endereco = "Rua A" });

                var lida = redis.HashGet<Posicao>(conjunto, "10");
                // The field is removed before the asserts, so a failing assert leaves nothing
                // behind. The second read shows that HashGet gives null for a missing field.
                redis.HashDel(conjunto, "10");

                Assert.Equal("Rua A", lida.Endereco);
                Assert.Null(redis.HashGet<Posicao>(conjunto, "10"));
            }
        }
    }
}
