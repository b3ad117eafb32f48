/*
 * Declares the same members as ICache, one for one, but the two interfaces are unrelated. Neither
 * converts to the other unless one implementation declares both, so each must be injected by its
 * own type.
 */
using System;
using System.Collections.Generic;

namespace InfraEstrutura.Geral
{
    public interface ICacheRedis
    {
        void Atualizar<T>(string chave, T objeto, object cacheItemPolicy = null) where T : class;

        void Atualizar(string chave, object objeto, object cacheItemPolicy = null);

        void AtualizarComExpiracao(string chave, object objeto, DateTimeOffset dataExpiracao);

        void Adicionar<T>(string chave, T dadosParaAdicionar) where T : class;

        T Carregar<T>(string chave) where T : class;

        void Adicionar(string chave, object dadosParaAdicionar);

        void AdicionarComExpiracao(string chave, object dadosParaAdicionar, DateTimeOffset dataExpiracao);

        object Carregar(string chave);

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
