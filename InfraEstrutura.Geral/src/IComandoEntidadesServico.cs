/*
 * Write-side entity service with no context type parameter; it declares the same members as
 * IComandoEntidadesDominioServico. Writes return a TEntidade, and BeginTransaction yields an
 * IContextoTransacao whose only members are Commit and Dispose.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Transactions;

namespace InfraEstrutura.Geral
{
    public interface IComandoEntidadesServico : IDisposable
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
        /// With no argument, the System.Transactions level ReadUncommitted is used.
        /// </summary>
        IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted);

        bool PossuiTransacaoAberta();

        void NaoModificado<TEntidade>(TEntidade objeto)
            where TEntidade : class;

        /// <summary>
        /// parametros are positional object values, and the result type has no constraint.
        /// </summary>
        TEntidade ExecutarProcedure<TEntidade>(string SPName, params object[] parametros);
    }
}
