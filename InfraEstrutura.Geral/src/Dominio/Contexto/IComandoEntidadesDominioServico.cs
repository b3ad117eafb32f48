/*
 * Write-side entity service tied to a context type parameter, so each context can have its own
 * registration. The type parameter is named IContexto, so inside this interface that name means
 * the parameter, not the InfraEstrutura.Geral.IContexto interface. Atualizar, Adicionar and
 * Remover each return a TEntidade, and BeginTransaction hands back an IContextoTransacao, which
 * exposes Commit and Dispose.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Transactions;

namespace InfraEstrutura.Geral.Dominio.Contexto
{
    public interface IComandoEntidadesDominioServico<IContexto> : IDisposable
        where IContexto : class
    {
        TEntidade CarregarPorCodigo<TEntidade>(int codigo)
            where TEntidade : class;

        IEnumerable<TEntidade> CarregarPorEspecificacoes<TEntidade>(IEspecificacao<TEntidade> especificacao,
            params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class;

        TEntidade Atualizar<TEntidade>(TEntidade objeto)
            where TEntidade : class;

        TEntidade Adicionar<TEntidade>(TEntidade objeto)
            where TEntidade : class;

        TEntidade Remover<TEntidade>(TEntidade objeto)
            where TEntidade : class;

        /// <summary>
        /// IsolationLevel here is the System.Transactions type; a call with no argument uses
        /// ReadUncommitted.
        /// </summary>
        IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted);

        bool PossuiTransacaoAberta();

        void NaoModificado<TEntidade>(TEntidade objeto)
            where TEntidade : class;

        TEntidade ExecutarProcedure<TEntidade>(string SPName, params object[] parametros);
    }
}
