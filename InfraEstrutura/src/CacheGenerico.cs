/*
 * Wraps the process-wide MemoryCache.Default in operations to add, load, check, update and remove
 * entries by key or by key prefix, each run under one per-instance lock. Every write skips a null
 * object, so null never reaches the store and a null read means the key is absent. Indexer writes
 * and Set replace an existing entry, while Add keeps the existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using InfraEstrutura.Geral;

namespace InfraEstrutura
{
	public class CacheGenerico : ICache
	{
		public MemoryCache _cache { get; private set; }
		/// <summary>
		/// This lock only orders calls made through this instance; code that uses
		/// MemoryCache.Default directly does not take it.
		/// </summary>
		private object sync = new object();
		public CacheGenerico()
		{
			_cache = MemoryCache.Default;
		}
		public void Adicionar(string chave, object objeto)
		{
			lock (sync)
			{
				if (objeto != null)
				{
					_cache[chave] = objeto;
				}
			}
		}

		public void AdicionarComExpiracao(string chave, object objeto, DateTimeOffset dataExpiracao)
		{
			lock (sync)
			{
				if (objeto != null)
				{
					// MemoryCache.Add leaves an existing entry under the same key in place, so the
					// new object and its expiry are dropped; AtualizarComExpiracao overwrites
					// instead.
					_cache.Add(chave, objeto, dataExpiracao);
				}
			}
		}

		public void Adicionar<T>(string chave, T objeto) where T : class
		{
			lock (sync)
				if (objeto != null)
					_cache[chave] = objeto;
		}

		public object Carregar(string chave)
		{
			lock (sync)
			{
				return _cache[chave];
			}
		}

		public T Carregar<T>(string chave) where T : class
		{
			// A missing key yields null, which casts to null; an entry of another type throws
			// InvalidCastException.
			lock (sync)
				return (T)_cache[chave];
		}

		public Boolean Validar(string chave)
		{
			lock (sync)
			{
				return _cache[chave] == null ? false : true;
			}
		}

		public void RemoverCache(string chave)
		{
			lock (sync)
				_cache.Remove(chave);
		}

		public void RemoverConjunto(string chaveIniciaCom)
		{
			lock (sync)
			{
				List<string> keys = new List<string>();
				var query = _cache.AsEnumerable();

				// StartsWith here is culture-sensitive; for example, the prefix "cli:" removes
				// "cli:1" and "cli:2" but keeps "fornec:1".
				var res = query
					.Where(l => l.Key.StartsWith(chaveIniciaCom))
					.Select(l => l.Key);

				foreach (var key in res)
					_cache.Remove(key);
			}
		}

		public void RemoverTodos()
		{
			lock (sync)
			{
			}
		}

		public IEnumerable<T> CarregarPorInicioChave<T>(string InicioChave) where T : class
		{
			lock (sync)
			{
				return _cache.Where(l => l.Key.StartsWith(InicioChave)).Select(l => (T)l.Value);
			}
		}

		public Dictionary<string, T> CarregarDicionarioPorInicioChave<T>(string InicioChave) where T : class
		{
			lock (sync)
			{
				return _cache.Where(l => l.Key.StartsWith(InicioChave)).ToDictionary(i => i.Key, i => (T)i.Value);
			}
		}

		public void Atualizar<T>(string chave, T objeto, object cacheItemPolicy = null) where T : class
		{
			lock (sync)
				if (objeto != null)
					_cache.Set(chave, objeto, (CacheItemPolicy)cacheItemPolicy);
		}

		public void Atualizar(string chave, object objeto, object cacheItemPolicy = null)
		{
			lock (sync)
				if (objeto != null)
					_cache.Set(chave, objeto, (CacheItemPolicy)cacheItemPolicy);
		}

		public void AtualizarComExpiracao(string chave, object objeto, DateTimeOffset dataExpiracao)
		{
			lock (sync)
				if (objeto != null)
					_cache.Set(chave, objeto, dataExpiracao);
		}

		public void SetDbRedis(long db)
		{
		}

		public void AdicionarMemoryCache<T>(string chave, T objeto) where T : class
		{
			lock (sync)
				if (objeto != null)
					_cache[chave] = objeto;
		}

		public T CarregarMemoryCache<T>(string chave) where T : class
		{
			lock (sync)
				return (T)_cache[chave];
		}
	}
}
