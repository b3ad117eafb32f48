/*
 * Generic write repository over a command context. Each method forwards to IContextoComandoDominio
 * after a null or range check, and reads build on the DbSet from CreateSet. Adicionar, Remover,
 * Atualizar and NaoModificado only stage changes on the context. Commit or SaveChanges on the same
 * context persists them. Firebird stored procedures run through the context, with parameters built
 * from a dictionary.
 */
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using InfraEstrutura.Geral.CQRS.Dominio;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using Dominio.Geral.Especificacoes;
using System.Data.Entity;
using FirebirdSql.Data.FirebirdClient;

namespace InfraEstrutura.Geral.CQRS.Comando
{
    public class RepositorioComandoDominioGenerico<TContexto> : IRepositorioComandoGenerico where TContexto : class
    {
        private IContextoComandoDominio<TContexto> contextoAtual = null;
        #region construtor
        public RepositorioComandoDominioGenerico(IContextoComandoDominio<TContexto> _contextoAtual)
        {
            contextoAtual = _contextoAtual;
        }
        #endregion

        #region Repository Methods
        /// <summary>
        /// A null item returns null without touching the context. Otherwise it returns what Attach
        /// gives back.
        /// </summary>
        public TEntidade Adicionar<TEntidade>(TEntidade item) where TEntidade : class
        {
            if (item != null)
                return contextoAtual.Attach<TEntidade>(item);
            return default(TEntidade);
        }

        public void Remover<TEntidade>(TEntidade item) where TEntidade : class
        {
            if (item != null)
            {
                contextoAtual.Delete(item);
            }
        }
        public void NaoModificado<TEntidade>(TEntidade item) where TEntidade : class
        {
            if (item != null)
            {
                contextoAtual.Unchanged(item);
            }
        }
        public void Atualizar<TEntidade>(TEntidade item) where TEntidade : class
        {

            if (item != null)
                contextoAtual.SetModified<TEntidade>(item);

        }
        public void Commit(bool saveChanges)
        {
            contextoAtual.Commit(saveChanges);
        }
        public void SaveChanges()
        {
            contextoAtual.SaveChanges();
        }
        /// <summary>
        /// A codigo of zero or less returns null without querying. Find checks entities already
        /// tracked by the context before going to the database.
        /// </summary>
        public TEntidade CarregarPorCodigo<TEntidade>(int codigo) where TEntidade : class
        {
            if (codigo > 0)
                return GetSet<TEntidade>().Find(codigo);
            return default(TEntidade);
        }
        /// <summary>
        /// Includes are applied before the specification filter. The query is deferred and runs
        /// only when the result is enumerated, and especificacao must not be null.
        /// </summary>
        public virtual IEnumerable<TEntidade> CarregarPorEspecificacoes<TEntidade>(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            IQueryable<TEntidade> query = GetSet<TEntidade>().AsQueryable();
            query = query.IncludeMultiple(inclusoes);

            query = query.Where(especificacao.Satisfeita()).AsQueryable();

            return query.AsEnumerable();
        }
        private DbSet<TEntidade> GetSet<TEntidade>() where TEntidade : class
        {
            return contextoAtual.CreateSet<TEntidade>();
        }
        /// <summary>
        /// Loads the whole table, with the given includes, when the result is enumerated.
        /// </summary>
        public IEnumerable<TEntidade> CarregarTodos<TEntidade>(params Expression<Func<TEntidade, object>>[] inclusoes) where TEntidade : class
        {
            IQueryable<TEntidade> query = GetSet<TEntidade>().AsQueryable();
            query = query.IncludeMultiple(inclusoes);
            return query.AsEnumerable();
        }
        public void AdicionarTodos<TEntidade>(IEnumerable<TEntidade> list) where TEntidade : class
        {
            if (list != null)
            {
                contextoAtual.AdicionarTodos(list);
            }
        }
        /// <summary>
        /// Forwards the sequence as given, null included, unlike AdicionarTodos.
        /// </summary>
        public void RemoverRange<TEntidade>(IEnumerable<TEntidade> remover) where TEntidade : class
        {
            contextoAtual.RemoverRange(remover);
        }
        #endregion

        #region Metodos FireBird

        /// <summary>
        /// Each dictionary entry becomes an FbParameter named by its key. For example, {"CODIGO":
        /// 5} gives one parameter CODIGO with value 5. A null dictionary makes Select throw
        /// ArgumentNullException.
        /// </summary>
        public TEntidade ExecutarProcedure<TEntidade>(string SPName, Dictionary<string, object> parametros)
        {
            var parametrosEnviar = parametros.Select(x => new FbParameter(x.Key, x.Value));
            return contextoAtual.ExecutarProcedure<TEntidade>(SPName, parametrosEnviar.ToArray());

        }

        #endregion

    }
}
