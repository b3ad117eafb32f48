/*
 * String-keyed cache: values are added, updated, loaded, checked with Validar and removed by key,
 * by key prefix or all at once. The generic overloads restrict values to reference types, and the
 * expiring variants take an absolute DateTimeOffset. It also selects a Redis database number and
 * has a separate Adicionar/Carregar pair for the in-memory store.
 */
using System;
using System.Collections.Generic;

namespace InfraEstrutura.Geral
{
    public interface ICache
    {
        /// <summary>
        /// cacheItemPolicy is an untyped object that defaults to null, so the compiler enforces no
        /// policy type.
        /// </summary>
        void Atualizar<T>(string chave, T objeto, object cacheItemPolicy = null) where T : class;

        void Atualizar(string chave, object objeto, object cacheItemPolicy = null);

        void AtualizarComExpiracao(string chave, object objeto, DateTimeOffset dataExpiracao);

        void Adicionar<T>(string chave, T dadosParaAdicionar) where T : class;

        T Carregar<T>(string chave) where T : class;

        void Adicionar(string chave, object dadosParaAdicionar);

        /// <summary>
        /// The expiry is an absolute moment, not a duration.
        /// </summary>
        void AdicionarComExpiracao(string chave, object dadosParaAdicionar, DateTimeOffset dataExpiracao);

        object Carregar(string chave);

        /// <summary>
        /// CarregarPorInicioChave returns only the values under a key prefix, while the dictionary
        /// overload keeps each full key alongside its value.
        /// </summary>
        IEnumerable<T> CarregarPorInicioChave<T>(string InicioChave) where T : class;

        Dictionary<string, T> CarregarDicionarioPorInicioChave<T>(string InicioChave) where T : class;

        bool Validar(string chave);

        void RemoverCache(string chave);

        void RemoverConjunto(string chaveIniciaCom);

        void RemoverTodos();

        void SetDbRedis(long db);

        void AdicionarMemoryCache<T>(string chave, T dadosParaAdicionar) where T : class;

        T CarregarMemoryCache<T>(string chave) where T : class;
    }
}
