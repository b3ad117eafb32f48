using InfraEstrutura;
using NServiceKit.Redis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dalnolia.Core.Persistence.Redis
{
    /// <summary>
    /// Persistência no Redis (hashes e sort sets)
    /// </summary>
    public class PersistenceRedis : IPersistenceRedis
    {
        /// <summary>Cliente Redis</summary>
        private readonly RedisClient client = null;

        /// <summary>Lock para Syncronização de threads </summary>
        private Object _lock = new object();

        /// <summary>
        /// Construtor, que pode abstrair da classe a criação do RedisClient
        /// </summary>
        /// <param name="IpRedis"></param>
        /// <param name="PortRedis"></param>
        /// <param name="PassRedis"></param>
        public PersistenceRedis(string IpRedis, int PortRedis, string PassRedis = null, long db = 0)
        {
            // One RedisClient serves the whole instance, and all access to it goes through _lock
            // so concurrent callers never share the connection mid-command.
            this.client = new RedisClient(IpRedis, PortRedis, PassRedis, db);
        }

        #region Private Methods

        /// <summary>
        /// Recebe uma string e converte para Byte[]
        /// </summary>
        /// <param name="valor">Valor a ser convertido</param>
        /// <returns>Valor Convertido</returns>
        private byte[] GetBytes(string valor)
        {
            // All keys, values and members use UTF-8, both for writing and for reading, so that
            // round trips keep non-ASCII text intact.
            return Encoding.UTF8.GetBytes(valor);
        }

        /// <summary>
        /// Recebe um byte a converte para uma string
        /// </summary>
        /// <param name="valor">Valor a ser convertido para tring</param>
        /// <returns>String convertida</returns>
        private string GetString(byte[] valor)
        {
            return Encoding.UTF8.GetString(valor);
        }

        #endregion Private Methods

        #region Hash

        #region HashAdd

        /// <summary>
        /// Adiciona/Modifica um elemento (campo) de um hash (tabela)
        /// </summary>
        /// <param name="setId">Id do hash</param>
        /// <param name="key">Chave/Nome do campo</param>
        /// <param name="value">Valor do campo</param>
        /// <returns>Número de elementos (campos) setados</returns>
        public long HashAdd(string setId, string key, string value)
        {
            // Every public operation takes the same lock, so commands on this client run one at a
            // time.
            lock (_lock)
            {
                var bytesKey = GetBytes(key);
                var bytesValor = GetBytes(value);

                return client.HSet(setId, bytesKey, bytesValor);
            }
        }

        /// <summary>
        /// Adiciona/Modifica um elemento (campo) de um hash (tabela)
        /// </summary>
        /// <param name="setId">Id do hash</param>
        /// <param name="key">Chave/Nome do campo</param>
        /// <param name="value">Valor do campo</param>
        /// <returns>Número de elementos (campos) setados</returns>
        public long HashAdd<T>(string setId, string key, T value)
            where T : class
        {
            lock (_lock)
            {
                var bytesKey = GetBytes(key);
                // The object is stored as its JSON text, so HashGet<T> and HashGetAlly<T> can read
                // it back only if T parses that same JSON.
                var bytesValor = GetBytes(value.ToJson());

                return client.HSet(setId, bytesKey, bytesValor);
            }
        }

        #endregion HashAdd

        #region HashGet
        /// <summary>
        /// Recupera um elemento (campo) de um hash (tabela)
        /// </summary>
        /// <param name="setId">Id do hash</param>
        /// <param name="key">Chave/Nome do campo</param>
        /// <returns>Valor do campo</returns>
        public string HashGet(string setId, string key)
        {
            lock (_lock)
            {
                var bytesKey = GetBytes(key);
                // HGet returns null when either the hash or the field does not exist. That case is
                // passed on as null instead of being decoded.
                var bytesValues = client.HGet(setId, bytesKey);

                return bytesValues == null ? null : GetString(bytesValues);
            }
        }


        /// <summary>
        /// Recupera um elemento (campo) de um hash (tabela)
        /// </summary>
        /// <typeparam name="T">Tipo do Campo</typeparam>
        /// <param name="setId">Id do hash</param>
        /// <param name="key">Chave/Nome do campo</param>
        /// <returns>Valor do campo</returns>
        public T HashGet<T>(string setId, string key)
            where T : class
        {
            lock (_lock)
            {
                var bytesKey = GetBytes(key);
                var bytesValues = client.HGet(setId, bytesKey);

                // A missing field yields null before any JSON parsing is tried.
                return bytesValues == null ? null : GetString(bytesValues).JsonToObject<T>();
            }
        }
        #endregion HashGet

        #region HashGrallyGet
        /// <summary>
        /// Pega vários dados do Redis (Hash)
        /// </summary>
        /// <param name="setId">Id do Hash</param>
        /// <param name="keys">Lista de chaves</param>
        /// <returns>Lista de valores</returns>
        public List<T> HashGetAlly<T>(string setId, List<string> keys)
            where T : class
        {
            lock (_lock)
            {
                // Keys are UTF-8 encoded in the same way as in HashAdd, so the field names match
                // byte for byte.
                var keysByte = keys.Select(x => this.GetBytes(x)).ToArray();
                var resultado = client.HMGet(setId, keysByte);

                // Missing fields come back null and are kept as null here, so the result has one
                // entry per key at the same position. With three keys where the second is absent,
                // three entries come back and the second one is null.
                return resultado.Select(v => v == null ? null : this.GetString(v.ToArray()).JsonToObject<T>())
                                     .ToList();
            }
        }
        #endregion HashGrallyGet

        #region HashDel

        /// <summary>
        /// Remove um elemento (campo) de um hash (tabela)
        /// </summary>
        /// <param name="setId">Id do hash</param>
        /// <param name="key">Chave/Nome do campo</param>
        /// <returns>1 - se o campo foi removido e 0 se caso o mesmo não existir</returns>
        public long HashDel(string setId, string key)
        {
            lock (_lock)
            {
                var bytesKey = GetBytes(key);

                // The field is removed, but the hash key stays while other fields remain in it.
                return client.HDel(setId, bytesKey);
            }
        }

        #endregion HashDel

        #endregion Hash

        #region Set 


        #region Add

        #region String
        /// <summary>
        /// Adiciona elementos em um sort set (Redis-Set)
        /// </summary>
        /// <param name="setId">Id do sort set</param>
        /// <param name="pairs">Elementos a serem adicionados</param>
        /// <returns>Número de elementos adicionados com sucesso</returns>
        public long Add(string setId, List<KeyValuePair<string, DateTime>> pairs)
        {
            lock (_lock)
            {
                // Each DateTime becomes its score through ToOADate, a double that counts days,
                // with the time of day as the fraction. Six in the morning adds 0.25 and noon adds
                // 0.5, so members sort by date and time.
                var query = pairs.Select(v => new KeyValuePair<byte[], double>(GetBytes(v.Key), v.Value.ToOADate()))
                                 .ToList();

                // ZAdd counts only new members. Pairs whose key already exists just get their
                // score updated and add nothing to the total.
                return client.ZAdd(setId, query);
            }
        }

        /// <summary>
        /// Adiciona um elemento em um sort set (Redis-Set)
        /// </summary>
        /// <param name="setId">Id do sort set</param>
        /// <param name="score">Score do elemento</param>
        /// <param name="value">Elemento a ser adicionado</param>
        /// <returns>Número de elementos adicionados com sucesso</returns>
        public long Add(string setId, DateTime score, string value)
        {
            lock (_lock)
            {
                var val = GetBytes(value);

                // Re-adding an existing value moves it to the new date and returns 0 rather than
                // 1.
                return client.ZAdd(setId, score.ToOADate(), val);
            }
        }

        #endregion String

        #region Object
        /// <summary>
        /// Adiciona elementos em um sort set (Redis-Set)
        /// </summary>
        /// <typeparam name="T">Tipo de dados a ser adicionados</typeparam>
        /// <param name="setId">Id do sort set</param>
        /// <param name="pairs">Elementos a serem adicionados</param>
        /// <returns>Número de elementos adicionados com sucesso</returns>
        public long Add<T>(string setId, List<KeyValuePair<T, DateTime>> pairs)
            where T : class
        {
            lock (_lock)
            {
                // Members are compared by their JSON bytes, so two equal objects whose serialized
                // text differs are stored as separate members.
                var query = pairs.Select(v => new KeyValuePair<byte[], double>(this.GetBytes(v.Key.ToJson()), v.Value.ToOADate())).ToList();

                return client.ZAdd(setId, query);
            }
        }

        public long Add<T>(string setId, DateTime score, T value)
            where T : class
        {
            lock (_lock)
            {

                // The JSON text itself is the member, so adding the same serialized object again
                // only updates its score. In that case the count that comes back is zero.
                var val = this.GetBytes(value.ToJson());

                return client.ZAdd(setId, score.ToOADate(), val);
            }
        }
        #endregion Object


        #endregion Add

        #region Metodos

        #region Range

        #region String
        /// <summary>
        /// Recupera uma lista de elementos de um set de acordo com o ranking informado
        /// </summary>
        /// <param name="setId">Id do set</param>
        /// <param name="min">Elemento no ranking inicial</param>
        /// <param name="max">Elemento no ranking final</param>
        /// <returns>Um lista com os elementos requeridos</returns>
        public List<string> Range(string setId, int min, int max)
        {
            lock (_lock)
            {
                // Redis treats ZRange positions as inclusive and zero-based in ascending score
                // order, and negative values count from the end. So 0 and -1 return the whole set,
                // and 0 and 9 return the ten earliest dates.
                var query = client.ZRange(setId, min, max);

                // Members are decoded as UTF-8 text, with no JSON parsing, and the list keeps the
                // ascending score order.
                return query.Select(v => GetString(v.ToArray())).ToList();
            }
        }

        /// <summary>
        /// Recupera uma lista de elementos do redis de acordo com o ranking informado
        /// </summary>
        /// <param name="setId">Id do set</param>
        /// <param name="min">Elemento no ranking inicial</param>
        /// <param name="max">Elemento no ranking final</param>
        /// <returns>Um lista com os elementos requeridos</returns>
        public List<string> RangeByScore(string setId, DateTime min, DateTime max, int? skip = null, int? take = null)
        {
            lock (_lock)
            {
                // Both bounds go through the same ToOADate conversion used when adding, so the
                // window matches the stored scores. Redis treats score bounds as inclusive. skip
                // and take are passed on unchanged for paging.
                var query = client.ZRangeByScore(setId, min.ToOADate(), max.ToOADate(), skip, take);

                return query.Select(v => GetString(v.ToArray())).ToList();
            }
        }
        #endregion String


        #region Object
        /// <summary>
        /// Recupera uma lista de elementos de um sort set (Redis-Set) de acordo com o ranking informado
        /// </summary>
        /// <typeparam name="T">Tipo do elemento a ser retornado</typeparam>
        /// <param name="setId">Id do Set</param>
        /// <param name="min">Elemento no ranking inicial</param>
        /// <param name="max">Elemento no ranking final</param>
        /// <returns>Um lista com os elementos requeridos</returns>
        public List<T> Range<T>(string setId, int min, int max)
            where T : class
        {
            lock (_lock)
            {
                // Every member in the range must be JSON of T. A member stored as plain text by
                // the string Add will fail to parse or come back wrong.
                var query = client.ZRange(setId, min, max);

                return query.Select(v => GetString(v.ToArray()).JsonToObject<T>()).ToList();
            }

        }


        /// <summary>
        /// Recupera uma lista de elementos do sort set (Redis-Set) de acordo com o ranking informado
        /// </summary>
        /// <typeparam name="T">Tipo do elemento a ser retornado</typeparam>
        /// <param name="setId">Id do Set</param>
        /// <param name="min">Elemento no ranking inicial</param>
        /// <param name="max">Elemento no ranking final</param>
        /// <returns>Um lista com os elementos requeridos</returns>
        public List<T> RangeByScore<T>(string setId, DateTime min, DateTime max, int? skip = null, int? take = null)
           where T : class
        {
            lock (_lock)
            {
                // The bounds must be converted exactly as in Add, or the window will not match the
                // stored scores. Every member in the window is parsed as JSON of T.
                var query = client.ZRangeByScore(setId, min.ToOADate(), max.ToOADate(), skip, take);

                return query.Select(v => GetString(v.ToArray()).JsonToObject<T>()).ToList();
            }
        }
        #endregion Object

        #endregion Range


        #endregion Metodos

        #endregion Set

        #region IDispose

        public void Dispose()
        {
            client.Dispose();
        }
        #endregion IDispose
    }
}
