/*
 * Write-focused repository for one entity type: it adds, removes, updates and marks entities
 * unchanged, reads by key or specification, and is followed by Commit or SaveChanges.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace InfraEstrutura.Geral
{
    public interface IRepositorioComando<TEntidade> where TEntidade : class
    {
        TEntidade Adicionar(TEntidade item);

        void Remover(TEntidade item);

        void Atualizar(TEntidade item);

        void NaoModificado(TEntidade item);

        void Commit(bool saveChanges);

        void SaveChanges();

        TEntidade CarregarPorCodigo(int id);

        IEnumerable<TEntidade> CarregarPorEspecificacoes(IEspecificacao<TEntidade> especificacao,
            params Expression<Func<TEntidade, object>>[] inclusoes);

        void AdicionarTodos(IEnumerable<TEntidade> list);

        /// <summary>
        /// RemoverRange declares its own TEntity, so it accepts sequences of any class type, not
        /// only TEntidade.
        /// </summary>
        void RemoverRange<TEntity>(IEnumerable<TEntity> remover) where TEntity : class;
    }
}
