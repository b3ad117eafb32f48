// Stands in for NServiceKit.Redis (not served): the RedisClient members that InfraEstrutura.CacheRedis and
// Dalnolia.Core.Persistence.Redis call, handed on to StackExchange.Redis. Objects are kept as JSON (Newtonsoft).
using Newtonsoft.Json;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NServiceKit.Redis
{
    /// <summary>
    /// Client of one Redis server. The connection opens on the first command; while the server cannot be
    /// reached, each command throws.
    /// </summary>
    public class RedisClient : IDisposable
    {
        #region ATRIBUTOS

        private readonly ConfigurationOptions configuracao;

        private readonly Lazy<ConnectionMultiplexer> conexao;

        /// <summary>Número do banco usado pelos comandos seguintes.</summary>
        public long Db { get; set; }

        #endregion

        public RedisClient(string host, int port, string password = null, long db = 0)
        {
            configuracao = new ConfigurationOptions { AbortOnConnectFail = false, Password = string.IsNullOrEmpty(password) ? null : password };
            configuracao.EndPoints.Add(host, port);
            Db = db;
            conexao = new Lazy<ConnectionMultiplexer>(() => ConnectionMultiplexer.Connect(configuracao));
        }

        #region METODOS PRIVADOS

        private IDatabase Banco
        {
            get { return conexao.Value.GetDatabase((int)Db); }
        }

        private static RedisValue Serializar<T>(T valor)
        {
            return JsonConvert.SerializeObject(valor);
        }

        private static T Deserializar<T>(RedisValue valor)
        {
            return valor.IsNull ? default(T) : JsonConvert.DeserializeObject<T>(valor);
        }

        private static DateTime ComFuso(DateTime data)
        {
            // A data sem fuso é tomada como hora local.
            return data.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(data, DateTimeKind.Local) : data;
        }

        private static byte[][] Bytes(RedisValue[] valores)
        {
            return valores.Select(v => (byte[])v).ToArray();
        }

        #endregion

        #region CHAVES

        public bool Set<T>(string key, T value)
        {
            return Banco.StringSet(key, Serializar(value));
        }

        /// <summary>Valor guardado na chave, tal como está no servidor; null se não houver.</summary>
        public byte[] Get(string key)
        {
            return Banco.StringGet(key);
        }

        public T Get<T>(string key)
        {
            return Deserializar<T>(Banco.StringGet(key));
        }

        public IDictionary<string, T> GetAll<T>(IEnumerable<string> keys)
        {
            var chaves = keys.ToArray();
            var valores = Banco.StringGet(chaves.Select(k => (RedisKey)k).ToArray());
            var retorno = new Dictionary<string, T>();

            for (int i = 0; i < chaves.Length; i++)
                retorno[chaves[i]] = Deserializar<T>(valores[i]);

            return retorno;
        }

        public bool ContainsKey(string key)
        {
            return Banco.KeyExists(key);
        }

        public long Del(params string[] keys)
        {
            return Banco.KeyDelete(keys.Select(k => (RedisKey)k).ToArray());
        }

        public bool ExpireEntryAt(string key, DateTime expireAt)
        {
            return Banco.KeyExpire(key, ComFuso(expireAt));
        }

        /// <summary>Todas as chaves do banco atual.</summary>
        public List<string> GetAllKeys()
        {
            var servidor = conexao.Value.GetServer(conexao.Value.GetEndPoints().First());

            return servidor.Keys((int)Db, "*").Select(k => (string)k).ToList();
        }

        #endregion

        #region HASH

        public long HSet(string hashId, byte[] key, byte[] value)
        {
            // 1 quando o campo é novo, 0 quando só foi atualizado.
            return Banco.HashSet(hashId, key, value) ? 1 : 0;
        }

        public byte[] HGet(string hashId, byte[] key)
        {
            return Banco.HashGet(hashId, key);
        }

        public byte[][] HMGet(string hashId, params byte[][] keys)
        {
            return Bytes(Banco.HashGet(hashId, keys.Select(k => (RedisValue)k).ToArray()));
        }

        public long HDel(string hashId, byte[] key)
        {
            return Banco.HashDelete(hashId, key) ? 1 : 0;
        }

        public List<string> GetValuesFromHash(string hashId, params string[] keys)
        {
            return Banco.HashGet(hashId, keys.Select(k => (RedisValue)k).ToArray())
                        .Select(v => (string)v)
                        .ToList();
        }

        #endregion

        #region SORTED SET

        public long ZAdd(string setId, List<KeyValuePair<byte[], double>> pairs)
        {
            return Banco.SortedSetAdd(setId, pairs.Select(p => new SortedSetEntry(p.Key, p.Value)).ToArray());
        }

        public long ZAdd(string setId, double score, byte[] value)
        {
            return Banco.SortedSetAdd(setId, value, score) ? 1 : 0;
        }

        public byte[][] ZRange(string setId, int min, int max)
        {
            return Bytes(Banco.SortedSetRangeByRank(setId, min, max));
        }

        public byte[][] ZRangeByScore(string setId, double min, double max, int? skip, int? take)
        {
            return Bytes(Banco.SortedSetRangeByScore(setId, min, max, Exclude.None, Order.Ascending, skip ?? 0, take ?? -1));
        }

        #endregion

        public void Dispose()
        {
            if (conexao.IsValueCreated)
                conexao.Value.Dispose();
        }
    }
}
