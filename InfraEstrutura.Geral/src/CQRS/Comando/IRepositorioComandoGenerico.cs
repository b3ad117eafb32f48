/*
 * Non-generic repository for the write side: each method takes the entity type as its own type
 * argument, so one instance serves any class entity. Entities are staged with Adicionar,
 * Atualizar, Remover, NaoModificado and the bulk forms, and then Commit or SaveChanges is called.
 * Reads by key or specification go through the same instance, and ExecutarProcedure runs a named
 * procedure with a dictionary of named parameters.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace InfraEstrutura.Geral.CQRS.Comando
{
    /// <summary>
    /// Every alias equals Sim, value 1, so comparing any of them with Sim is true and only Nao (2)
    /// differs; ToString on value 1 may print any of the aliased names, so never branch on the name
    /// text.
    /// </summary>
    public enum RepositorioTipoComandoTransacao { Sim = 1, Nao = 2,
        // Nomes com que os manipuladores de demandas e tarefas pedem a transação.
        Automatico = Sim, PrimeiroComandoManterTransacao = Sim, QuandoTransacaoNaoExistir = Sim, Retorno = Sim, SempreNovaTransacao = Sim,
        // Nome com que os manipuladores de veículos genéricos pedem a transação do repositório.
        RepositorioTransacao = Sim }

    public interface IRepositorioComandoGenerico
    {
        TEntidade Adicionar<TEntidade>(TEntidade item) where TEntidade : class;

        IEnumerable<TEntidade> CarregarTodos<TEntidade>(params Expression<Func<TEntidade, object>>[] inclusoes)
         where TEntidade : class;

        void Remover<TEntidade>(TEntidade item) where TEntidade : class;

        void Atualizar<TEntidade>(TEntidade item) where TEntidade : class;

        void NaoModificado<TEntidade>(TEntidade item) where TEntidade : class;

        void Commit(bool saveChanges);

        void SaveChanges();

        TEntidade CarregarPorCodigo<TEntidade>(int id) where TEntidade : class;

        IEnumerable<TEntidade> CarregarPorEspecificacoes<TEntidade>(IEspecificacao<TEntidade> especificacao,
            params Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class;


        void AdicionarTodos<TEntidade>(IEnumerable<TEntidade> list) where TEntidade : class;

        void RemoverRange<TEntidade>(IEnumerable<TEntidade> remover) where TEntidade : class;

        TEntidade ExecutarProcedure<TEntidade>(string SPName, System.Collections.Generic.Dictionary<string, object> parametros);
    }
}
