/*
 * Answers read requests for any entity type against one injected context. Each load method except
 * one builds a Repositorio<TEntidade> for the requested type and passes its arguments through
 * unchanged. A failure is logged and comes back as null, or default for the single-entity lookup.
 * CarregarTabelaVerticalAgrupada skips Repositorio and runs formatted raw SQL on the context's set
 * for that type. The context is read from one field by every call, and after Dispose that field is
 * null.
 */
using Dominio.Geral.Especificacoes;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.OData.Query;

namespace InfraEstrutura.ServidorDados
{
    /// <summary>
    /// Read facade over Repositorio. Each call builds a fresh repository on the shared context and
    /// turns any exception into a log entry plus a null or default result, so callers must check
    /// for null instead of catching.
    /// </summary>
    public class ConsultaEntidadesServico : IConsultaEntidadesServico
    {
        /// <summary>
        /// Every method reads this field at call time, so any change to it affects later calls.
        /// Dispose sets it to null, and because the field is public, outside code can replace it
        /// too.
        /// </summary>
        public IContexto _contextoAtual;

        /// <summary>
        /// Disposing the service also disposes the context passed here, so this instance takes over
        /// that context's lifetime.
        /// </summary>
        public ConsultaEntidadesServico(IContexto contexto)
        {
            _contextoAtual = contexto;
        }

        /// <summary>
        /// When the lookup throws, this returns default(TEntidade), which is null under the class
        /// constraint.
        /// </summary>
        public TEntidade CarregarPorCodigo<TEntidade>(int codigo) where TEntidade : class
        {
            try
            {
                // The repository is a local variable and is dropped when the call ends. Only the
                // context carries state from one call to the next.
                var repositorio = new Repositorio<TEntidade>(_contextoAtual);
                return repositorio.CarregarPorCodigo(codigo);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return default(TEntidade);
            }
        }

        /// <summary>
        /// Related data arrives only through inclusoes, because the contexts turn lazy loading off.
        /// </summary>
        public IEnumerable<TEntidade> CarregarPorEspecificacoes<TEntidade>(IEspecificacao<TEntidade> especificacao, params System.Linq.Expressions.Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            try
            {
                var repositorio = new Repositorio<TEntidade>(_contextoAtual);
                // The result is returned without ToList. If it is a deferred query, errors raised
                // while the caller enumerates it happen outside this try and are not logged here.
                return repositorio.CarregarPorEspecificacoes(especificacao, inclusoes);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// No argument is checked here. A negative pageIndex, a zero pageCount or a null
        /// orderByExpression reaches Repositorio unchanged, and any exception it throws comes back
        /// as null.
        /// </summary>
        public IEnumerable<TEntidade> CarregarPorEspecificacoesComPaginacao<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, System.Linq.Expressions.Expression<Func<TEntidade, Propriedade>> orderByExpression, bool ascending, params System.Linq.Expressions.Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            try
            {
                var repositorio = new Repositorio<TEntidade>(_contextoAtual);
                return repositorio.CarregarPorEspecificacoesComPaginacao(especificacao, pageIndex, pageCount, orderByExpression, ascending, inclusoes);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<TEntidade> CarregarPorODataQuery<TEntidade>(ODataQueryOptions queryOptions, params System.Linq.Expressions.Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            try
            {
                var repositorio = new Repositorio<TEntidade>(_contextoAtual);
                // ToList runs the query inside the try. Errors raised while the database executes
                // the OData query are logged here and become null instead of reaching the caller.
                return repositorio.CarregarPorODataQuery(queryOptions, inclusoes).ToList();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<TEntidade> CarregarTodos<TEntidade>(params System.Linq.Expressions.Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            try
            {
                var repositorio = new Repositorio<TEntidade>(_contextoAtual);
                // Like the specification load, the sequence is returned as the repository produces
                // it, without being materialized inside the try.
                return repositorio.CarregarTodos(inclusoes);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<TEntidade> CarregarTodosComPaginacao<TEntidade, TPropriedade>(int pageIndex, int pageCount, System.Linq.Expressions.Expression<Func<TEntidade, TPropriedade>> orderByExpression, bool ascending, params System.Linq.Expressions.Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            try
            {
                var repositorio = new Repositorio<TEntidade>(_contextoAtual);
                return repositorio.CarregarTodosComPaginacao(pageIndex, pageCount, orderByExpression, ascending, inclusoes);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Returns only the int keys chosen by chaveExpression, not entities. ToList materializes
        /// them inside the try, so a query failure becomes null here instead of surfacing in the
        /// caller's loop.
        /// </summary>
        public IEnumerable<int> PaginarCarregamentoPorChaveDescendente<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, System.Linq.Expressions.Expression<Func<TEntidade, Propriedade>> orderByExpression, System.Linq.Expressions.Expression<Func<TEntidade, int>> chaveExpression, params System.Linq.Expressions.Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            try
            {
                var repositorio = new Repositorio<TEntidade>(_contextoAtual);
                return repositorio.PaginarCarregamentoPorChaveDescendente(especificacao, pageIndex, pageCount, orderByExpression, chaveExpression, inclusoes).ToList();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Same shape as the descending variant, and only the repository method called differs. The
        /// keys are also materialized before returning.
        /// </summary>
        public IEnumerable<int> PaginarCarregamentoPorChaveAscendente<TEntidade, Propriedade>(IEspecificacao<TEntidade> especificacao, int pageIndex, int pageCount, System.Linq.Expressions.Expression<Func<TEntidade, Propriedade>> orderByExpression, System.Linq.Expressions.Expression<Func<TEntidade, int>> chaveExpression, params System.Linq.Expressions.Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            try
            {
                var repositorio = new Repositorio<TEntidade>(_contextoAtual);
                return repositorio.PaginarCarregamentoPorChaveAscendente(especificacao, pageIndex, pageCount, orderByExpression, chaveExpression, inclusoes).ToList();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IList<TEntidade> CarregarTabelaVerticalAgrupada<TEntidade>(int codigo, string separador = "|") where TEntidade : class
        {
            try
            {
                // Repositorio não tem esta consulta: ela vai direto ao conjunto do contexto, como no RepositorioLeitura.
                string separadorSeguro = (separador ?? string.Empty).Replace("'", "''");
                // A null separator becomes empty, and each single quote is doubled, so a'b is
                // formatted as a''b. The codigo value is an int and is written as digits. ToList
                // runs the SQL inside the try. Because SqlQuery on a DbSet returns entities of
                // that set, the query's columns must match the properties of TEntidade.
                return _contextoAtual.CreateSet<TEntidade>()
                    .SqlQuery(string.Format(SqlPadroes.SQL_SELECT_TABELA_VERTICAL, separadorSeguro, codigo))
                    .ToList();
            }
            catch (Exception e)
            {
                // The catch covers both the string.Format step and the query itself, so a bad
                // template or a SQL error both end as null.
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Disposes the context once and clears the field, so a second Dispose does nothing. Later
        /// loads would hand a null context to Repositorio.
        /// </summary>
        public void Dispose()
        {
            if (_contextoAtual != null)
            {
                _contextoAtual.Dispose();
                _contextoAtual = null;
            }
        }
    }
}
