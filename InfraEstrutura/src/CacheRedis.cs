/*
 * Wraps one Redis client and the process-wide MemoryCache behind a single cache API keyed by
 * strings. Most writes try Redis first and fall back to the in-memory cache only when the Redis
 * call throws. Reads work the same way, so memory is consulted only on a Redis exception, not on a
 * missing key. The Atualizar overloads and the removals by explicit key touch both stores. The
 * prefix and regex operations list every Redis key and filter them in process. Redis calls run
 * under one lock object, apart from those in Validar and Dispose, and errors are logged and
 * swallowed, so callers get null, default or an empty result.
 */
using InfraEstrutura.Geral;
using Newtonsoft.Json;
using NServiceKit.Redis;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.Caching;
using System.Text.RegularExpressions;

namespace InfraEstrutura
{
    /// <summary>
    /// Dispose releases only the Redis client; the memory side is MemoryCache.Default, which
    /// belongs to the whole process.
    /// </summary>
    public class CacheRedis : ICacheRedis, IDisposable
    {
        #region ATRIBUTOS

        /// <summary>
        /// One connection shared by every caller of this instance, and it carries the selected
        /// database (see SetDbRedis), which is why calls on it are serialized through sync.
        /// </summary>
        public RedisClient _cache { get; private set; }

        /// <summary>
        /// Points at MemoryCache.Default, so entries here are visible to every CacheRedis instance
        /// and to any other code in the process that uses the default cache.
        /// </summary>
        public MemoryCache _memoryCache { get; private set; }
        #endregion

        /// <summary>
        /// Guards the shared Redis client and the fallback memory writes; MemoryCache itself is
        /// thread-safe, so plain memory reads skip it.
        /// </summary>
        private readonly object sync = new object();

        public CacheRedis()
        {
            _memoryCache = MemoryCache.Default;

            // Convert.ToInt32 turns a missing RedisPort setting into 0, while a non-numeric value
            // throws FormatException out of the constructor.
            int porta = Convert.ToInt32(ConfigurationManager.AppSettings["RedisPort"]);
            string senha = ConfigurationManager.AppSettings["RedisPassword"];
            // An absent or empty RedisPassword selects the client constructor without a password.
            _cache = string.IsNullOrEmpty(senha)
                ? new RedisClient(ConfigurationManager.AppSettings["IpServidorCacheRedis"], porta)
                : new RedisClient(ConfigurationManager.AppSettings["IpServidorCacheRedis"], porta, senha);
        }

        #region METODOS

        /// <summary>
        /// Adiciona um objeto para o cache.
        /// </summary>
        /// <param name="chave">Chave do objeto.</param>
        /// <param name="objeto">Objeto.</param> 
        public void Adicionar(string chave, object objeto)
        {
            // A null object is ignored in both stores. If Redis throws, the object goes into
            // memory through the indexer with no expiration, and both exceptions are logged only
            // when that memory write fails as well.
            try
            {
                lock (sync)
                {
                    if (objeto != null)
                        _cache.Set(chave, objeto);
                }
            }
            catch (Exception erro)
            {
                try
                {
                    lock (sync)
                    {
                        if (objeto != null)
                            _memoryCache[chave] = objeto;
                    }
                }
                catch (Exception erro2)
                {
                    Logger.Warning("Jovem, deu erro ao adicionar o objeto no cache!");
                    Logger.Error(erro);
                    Logger.Error(erro2);
                }
            }
        }

        /// <summary>
        /// Remove os objetos que iniciam a chave.
        /// </summary>
        /// <param name="InicioChave">Chave do objeto.</param>
        public void RemoverTodosPorInicioChave(string InicioChave)
        {
            try
            {
                lock (sync)
                {
                    // GetAllKeys pulls the full key list of the selected database and StartsWith
                    // filters it here, so the cost grows with the total key count, not the
                    // matches. An empty prefix matches every key, and a null prefix throws and is
                    // logged.
                    var AllKeys = from l in _cache.GetAllKeys()
                                  where l.StartsWith(InicioChave)
                                  select l;

                    // Any and ToList each enumerate the deferred query, so the StartsWith filter
                    // runs over the key list twice. Keys are then deleted one Del call each, and
                    // only Redis is touched, so memory entries with the same prefix remain.
                    if (AllKeys.Any())
                        AllKeys.ToList()
                        .ForEach(key => _cache.Del(key));
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao remover o objeto do cache!");
                Logger.Error(erro);
            }
        }

        /// <summary>
        /// Adiciona um objeto para o cache com expiração.
        /// </summary>
        /// <param name="chave">Chave do objeto.</param>
        /// <param name="objeto">Objeto.</param> 
        /// <param name="dataExpiracao">Data de expiração</param>
        public void AdicionarComExpiracao(string chave, object objeto, DateTimeOffset dataExpiracao)
        {
            try
            {
                lock (sync)
                {
                    if (objeto != null)
                    {
                        // The expiry is applied by a second call after Set, using the DateTime
                        // part of the offset, so the offset itself is not passed on.
                        _cache.Set(chave, objeto);
                        _cache.ExpireEntryAt(chave, dataExpiracao.DateTime);
                    }
                }
            }
            catch (Exception erro)
            {
                try
                {
                    lock (sync)
                    {
                        // MemoryCache.Add stores only when the key is absent, so on this fallback
                        // an existing memory entry keeps its old value and expiration.
                        if (objeto != null)
                            _memoryCache.Add(chave, objeto, dataExpiracao);
                    }
                }

                catch (Exception erro2)
                {
                    Logger.Warning("Jovem, deu erro ao adicionar o objeto com expiração no cache!");
                    Logger.Error(erro);
                    Logger.Error(erro2);
                }
            }
        }

        /// <summary>
        /// Adiciona um objeto do tipo forte para o cache.
        /// </summary>
        /// <typeparam name="T">Tipo generico do objeto.</typeparam>
        /// <param name="chave">Chave do objeto.</param>
        /// <param name="objeto">Objeto.</param>
        public void Adicionar<T>(string chave, T objeto) where T : class
        {
            // Same flow as the object overload. The class constraint means a null check is the
            // only guard, and the typed value goes through the client's generic Set.
            try
            {
                lock (sync)
                {
                    if (objeto != null)
                        _cache.Set(chave, objeto);
                }
            }
            catch (Exception erro)
            {

                try
                {
                    lock (sync)
                    {
                        if (objeto != null)
                            _memoryCache[chave] = objeto;
                    }
                }
                catch (Exception erro2)
                {
                    Logger.Warning("Jovem, deu erro ao adicionar o objeto genérico no cache!");
                    Logger.Error(erro);
                    Logger.Error(erro2);
                }
            }
        }

        /// <summary>
        /// Pega um objeto do cache.
        /// </summary>
        /// <param name="chave">Chave do objeto.</param>
        public object Carregar(string chave)
        {
            try
            {
                lock (sync)
                {
                    // A missing key is returned from Redis as is; the memory store is reached only
                    // when this call throws, and that memory read runs outside the lock.
                    return _cache.Get(chave);
                }
            }
            catch (Exception erro1)
            {
                try
                {
                    return _memoryCache[chave];
                }
                catch (Exception erro2)
                {
                    Logger.Warning("Jovem, deu erro ao carregar o objeto do cache!");
                    Logger.Error(erro1);
                    Logger.Error(erro2);
                    return null;
                }
            }
        }

        /// <summary>
        /// Pega um objeto do tipo forte do cache.
        /// </summary>
        /// <typeparam name="T">Tipo generico do objeto.</typeparam>
        /// <param name="chave">Chave do objeto.</param>
        public T Carregar<T>(string chave) where T : class
        {
            try
            {
                lock (sync)
                {
                    return _cache.Get<T>(chave);
                }
            }
            catch (Exception erro1)
            {
                try
                {
                    // If memory holds another type, the cast throws InvalidCastException, which
                    // the inner catch logs before returning default(T), which is null for a class.
                    return (T)_memoryCache[chave];
                }
                catch (Exception erro2)
                {
                    Logger.Warning("Jovem, deu erro ao carregar o objeto do cache!");
                    Logger.Error(erro1);
                    Logger.Error(erro2);
                    return default(T);
                }
            }
        }

        /// <summary>
        /// Verifica se um objeto está no cache.
        /// </summary>
        /// <param name="chave">Chave do objeto.</param>
        public bool Validar(string chave)
        {
            try
            {
                // ContainsKey runs without taking sync. In the fallback, the MemoryCache indexer
                // returns null for a missing key, which gives false.
                return _cache.ContainsKey(chave);
            }
            catch (Exception erro1)
            {
                try
                {
                    return _memoryCache[chave] != null;
                }
                catch (Exception erro2)
                {
                    Logger.Warning("Jovem, deu erro ao carregar o objeto do cache!");
                    Logger.Error(erro1);
                    Logger.Error(erro2);
                    return false;
                }
            }

        }

        /// <summary>
        /// Remove um objeto do cache.
        /// </summary>
        /// <param name="chave">Chave do objeto.</param>
        public void RemoverCache(string chave)
        {
            try
            {
                lock (sync)
                {
                    // The memory entry is removed first, so it is gone even if Del throws.
                    _memoryCache.Remove(chave);
                    _cache.Del(chave);
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao remover o objeto do cache!");
                Logger.Error(erro);
            }
        }

        /// <summary>
        /// Remove um conjunto de objetos do cache.
        /// </summary>
        /// <param name="chaveIniciaCom">Palavra inicial da chave</param>
        public void RemoverConjunto(string chaveIniciaCom)
        {
            try
            {
                lock (sync)
                {
                    // Same behaviour as RemoverTodosPorInicioChave: one Del per matching Redis
                    // key, with the memory cache left untouched.
                    var ListaChaves = from l in _cache.GetAllKeys()
                                      where l.StartsWith(chaveIniciaCom)
                                      select l;

                    if (ListaChaves.Any())
                        ListaChaves.ToList()
                        .ForEach(key => _cache.Del(key));
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao remover o conjunto de objetos do cache!");
                Logger.Error(erro);
            }
        }

        /// <summary>
        /// Remove os objetos informados do cache.
        /// </summary>
        public void RemoverTodos(List<string> itens)
        {
            try
            {
                lock (sync)
                {
                    // An empty list does nothing. A null list throws, which is logged. The memory
                    // entries go first, so they are gone even if Redis fails; all Redis keys go out
                    // in a single delete.
                    itens.ForEach(i => _memoryCache.Remove(i));
                    if (itens.Any())
                        _cache.Del(itens.ToArray());
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao remover todos os objetos do cache!");
                Logger.Error(erro);
            }
        }

        /// <summary>
        /// Remove todos os objetos do cache.
        /// </summary>
        public void RemoverTodos()
        {
            try
            {
                lock (sync)
                {
                    // Empties only the currently selected Redis database, key by key, and the
                    // memory cache keeps all its entries.
                    var AllKeys = _cache.GetAllKeys();

                    if (AllKeys.Any())
                        AllKeys.ToList()
                        .ForEach(x => _cache.Del(x));
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao remover todos os objetos do cache!");
                Logger.Error(erro);
            }
        }

        /// <summary>
        /// Pega um objeto do cache que inicia a chave.
        /// </summary>
        /// <param name="InicioChave">Chave do objeto.</param>
        public IEnumerable<T> CarregarPorInicioChave<T>(string InicioChave) where T : class
        {
            try
            {
                lock (sync)
                {
                    var AllKeys = from l in _cache.GetAllKeys()
                                  where l.StartsWith(InicioChave)
                                  select l;

                    // When no Redis key matches, the result comes from memory under the same
                    // prefix, and that also happens when Redis answers but simply holds no such
                    // keys. The memory branch is a lazy Where/Select, so its casts run only when
                    // the caller enumerates, outside this try block.
                    return AllKeys.Any()
                        ? _cache.GetAll<T>(AllKeys).Values
                        : _memoryCache.Where(l => l.Key.StartsWith(InicioChave)).Select(l => (T)l.Value);

                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao remover o objeto do cache!");
                Logger.Error(erro);
                return null;
            }
        }

        /// <summary>
        /// Pega um objeto do cache que inicia a chave usando regex.
        /// </summary>
        /// <param name="InicioChave">Chave do objeto.</param>
        public IEnumerable<T> CarregarPorRegex<T>(string InicioChave) where T : class
        {
            try
            {
                lock (sync)
                {
                    // InicioChave is used as a full regular expression, not a literal prefix.
                    // Match succeeds anywhere in the key unless the pattern is anchored, so "user"
                    // matches "olduser:1". An invalid pattern throws ArgumentException, which is
                    // logged, and null is returned.
                    var testRegex = new Regex(InicioChave);
                    var AllKeys = from l in _cache.GetAllKeys()
                                  where testRegex.Match(l).Success
                                  select l;

                    // Unlike the prefix version, there is no memory fallback: no match returns
                    // null rather than an empty sequence.
                    return AllKeys.Any() ? _cache.GetAll<T>(AllKeys).Values : null;
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao remover o objeto do cache!");
                Logger.Error(erro);
                return null;
            }
        }

        /// <summary>
        /// Pega os objetos do cache cujas chaves atendem aos regex informados.
        /// </summary>
        /// <param name="chaves">Expressões regulares das chaves.</param>
        public IEnumerable<T> CarregarPorRegex<T>(List<string> chaves) where T : class
        {
            try
            {
                lock (sync)
                {
                    // The key list is fetched once and reused for every pattern, so each pattern
                    // costs a pass over all keys in process.
                    var AllKeys = _cache.GetAllKeys();
                    var listKeysFind = new List<string>();
                    chaves.ForEach(x =>
                    {
                        var testRegex = new Regex(x);
                        // A key matching several patterns is added once per pattern; for example,
                        // patterns "^a" and "1$" both add key "a1", so listKeysFind can hold
                        // duplicates before GetAll.
                        listKeysFind.AddRange(AllKeys.Where(l => testRegex.Match(l).Success));
                    });

                    return listKeysFind.Any() ? _cache.GetAll<T>(listKeysFind).Values : null;
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao remover o objeto do cache!");
                Logger.Error(erro);
                return null;
            }
        }

        /// <summary>
        /// Fetches each key with its own request, in order, and skips nulls, so the result can be
        /// shorter than chaves and does not show which key each item came from.
        /// </summary>
        public IEnumerable<T> Carregar<T>(List<string> chaves) where T : class
        {
            var lista = new List<T>();
            lock (sync)
            {
                // A failure midway is logged and the items gathered so far are still returned. A
                // null list throws at Any inside this try, so the caller gets an empty list.
                try
                {
                    if (chaves.Any())
                    {
                        foreach (var chave in chaves)
                        {
                            var item = _cache.Get<T>(chave);
                            if (item != null)
                                lista.Add(item);
                        }
                    }
                }
                catch (Exception erro)
                {
                    Logger.Warning("Jovem, deu erro ao remover o objeto do cache!");
                    Logger.Error(erro);
                }
            }

            return lista;
        }

        /// <summary>
        /// Reads the fields named by keys from one Redis hash in a single call, then parses each
        /// value as JSON into T.
        /// </summary>
        public List<T> CarregarPorHash<T>(List<string> keys, string hash) where T : class
        {
            try
            {
                lock (sync)
                {
                    // An empty keys list skips Redis and returns null; a null list throws here and
                    // is logged, also giving null.
                    if (keys.Any())
                    {
                        var retorno = _cache.GetValuesFromHash(hash, keys.ToArray());

                        if (retorno != null)
                        {
                            // Empty or null values, which stand for absent fields, are dropped, so
                            // the result no longer lines up with keys by position. For example,
                            // keys [a, b, c] with only b present yields a one-item list.
                            retorno = retorno.Where(x => !string.IsNullOrEmpty(x)).ToList();
                            var listaRetorno = new List<T>();

                            retorno.ForEach(r =>
                            {
                                // A malformed JSON value throws out of the ForEach, and the whole
                                // call then returns null instead of a partial list.
                                var item = JsonConvert.DeserializeObject<T>(r);
                                listaRetorno.Add(item);
                            });

                            return listaRetorno;
                        }
                    }

                    return null;
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao remover o objeto do cache!");
                Logger.Error(erro);
                return null;
            }
        }

        /// <summary>
        /// Pega um objeto do cache que inicia a chave.
        /// </summary>
        /// <param name="InicioChave">Chave do objeto.</param>
        public Dictionary<string, T> CarregarDicionarioPorInicioChave<T>(string InicioChave) where T : class
        {
            try
            {
                lock (sync)
                {
                    var AllKeys = from l in _cache.GetAllKeys()
                                  where l.StartsWith(InicioChave)
                                  select l;

                    // The Redis branch casts the client's result to Dictionary<string, T>. The
                    // memory branch, used when no Redis key matches, builds the dictionary
                    // eagerly, so a value of another type throws here and null is returned.
                    return AllKeys.Any()
                        ? (Dictionary<string, T>)_cache.GetAll<T>(AllKeys)
                        : _memoryCache.Where(l => l.Key.StartsWith(InicioChave)).ToDictionary(i => i.Key, i => (T)i.Value);

                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao CarregarDicionarioPorInicioChave do cache!");
                Logger.Error(erro);
                return null;
            }
        }

        /// <summary>
        /// Atualiza o objeto do cache.
        /// </summary>
        /// <param name="chave">Chave do objeto.</param>
        public void Atualizar<T>(string chave, T objeto, object cacheItemPolicy = null) where T : class
        {
            try
            {
                lock (sync)
                {
                    if (objeto != null)
                    {
                        // Both stores are written under the lock, memory first, so if Redis throws
                        // the memory already holds the new value. cacheItemPolicy is typed object
                        // and cast to CacheItemPolicy, so any other type throws
                        // InvalidCastException before either write.
                        _memoryCache.Set(chave, objeto, cacheItemPolicy != null ? (CacheItemPolicy)cacheItemPolicy : null);
                        _cache.Set(chave, objeto);
                    }
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao atualizar o cache!");
                Logger.Error(erro);
            }
        }

        /// <summary>
        /// Non-generic twin of Atualizar&lt;T&gt;, with the same write order, null check and policy
        /// cast.
        /// </summary>
        public void Atualizar(string chave, object objeto, object cacheItemPolicy = null)
        {
            try
            {
                lock (sync)
                {
                    if (objeto != null)
                    {
                        _memoryCache.Set(chave, objeto, cacheItemPolicy != null ? (CacheItemPolicy)cacheItemPolicy : null);
                        _cache.Set(chave, objeto);
                    }
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao atualizar o cache!");
                Logger.Error(erro);
            }
        }

        /// <summary>
        /// Like AdicionarComExpiracao, except that the memory fallback uses Set, which replaces an
        /// existing entry and its expiration where the Add version keeps the old ones.
        /// </summary>
        public void AtualizarComExpiracao(string chave, object objeto, DateTimeOffset dataExpiracao)
        {
            try
            {
                lock (sync)
                {
                    if (objeto != null)
                    {
                        _cache.Set(chave, objeto);
                        _cache.ExpireEntryAt(chave, dataExpiracao.DateTime);
                    }
                }
            }
            catch (Exception erro)
            {
                try
                {
                    lock (sync)
                    {
                        if (objeto != null)
                        {
                            _memoryCache.Set(chave, objeto, dataExpiracao);
                        }
                    }
                }
                catch (Exception erro2)
                {

                    Logger.Warning("Jovem, deu erro ao atualizar o objeto com expiração no cache!");
                    Logger.Error(erro);
                    Logger.Error(erro2);
                }
            }
        }

        public void SetDbRedis(long db)
        {
            try
            {
                // This changes the database for every later call on the shared client, including
                // the key listings. It takes sync.
                lock (sync)
                {
                    _cache.Db = db;
                }
            }
            catch (Exception erro)
            {
                Logger.Warning("Jovem, deu erro ao mudar o banco de cache!");

                Logger.Error(erro);
            }
        }

        /// <summary>
        /// Adiciona um objeto do tipo forte somente no cache de memória.
        /// </summary>
        /// <typeparam name="T">Tipo generico do objeto.</typeparam>
        /// <param name="chave">Chave do objeto.</param>
        /// <param name="objeto">Objeto.</param>
        public void AdicionarMemoryCache<T>(string chave, T objeto) where T : class
        {
            // Memory only, with no Redis call and no try: the indexer stores the value with no
            // expiration, and a null object is ignored.
            lock (sync)
            {
                if (objeto != null)
                    _memoryCache[chave] = objeto;
            }
        }

        /// <summary>
        /// Pega um objeto do tipo forte somente do cache de memória.
        /// </summary>
        /// <typeparam name="T">Tipo generico do objeto.</typeparam>
        /// <param name="chave">Chave do objeto.</param>
        public T CarregarMemoryCache<T>(string chave) where T : class
        {
            // Reads memory only, without the lock. A missing key gives null, while an entry of
            // another type throws InvalidCastException straight to the caller, since nothing here
            // catches it.
            return (T)_memoryCache[chave];
        }

        #endregion //METODOS

        public void Dispose()
        {
            // Disposes only the Redis client; MemoryCache.Default is shared by the process and
            // stays in use after this call.
            _cache.Dispose();
        }
    }
}
