/*
 * Wraps an IContexto so callers can load, add, update and remove entities of any class type and
 * run stored procedures through one object. Each entity call builds a fresh Repositorio<TEntidade>
 * over the one shared context, and the write calls run under a single lock object. Whether a write
 * saves at once or goes through Commit(true) depends only on whether BeginTransaction has stored a
 * transaction object.
 */
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Transactions;
using InfraEstrutura.Geral;

namespace InfraEstrutura.ServidorDados
{
    public class ComandoEntidadesServico :  IComandoEntidadesServico, IDisposable
    {
        public IContexto _contextoAtual;
        private IContextoTransacao _transacao = null;
        /// <summary>
        /// Shared by the load-by-code, write and NaoModificado calls so that repositories built
        /// over the same context do not interleave their work.
        /// </summary>
        private object sync = new object();

        public ComandoEntidadesServico(IContexto contexto)
        {
            this._contextoAtual = contexto;
        }

        public TEntidade CarregarPorCodigo<TEntidade>(int codigo) where TEntidade : class
        {
            lock (sync)
            {
                Repositorio<TEntidade> repositorio = new Repositorio<TEntidade>(_contextoAtual);
                return repositorio.CarregarPorCodigo(codigo);
            }
        }

        public IEnumerable<TEntidade> CarregarPorEspecificacoes<TEntidade>(IEspecificacao<TEntidade> especificacao, params Expression<Func<TEntidade, object>>[] inclusoes)
            where TEntidade : class
        {
            Repositorio<TEntidade> repositorio = new Repositorio<TEntidade>(_contextoAtual);
            return repositorio.CarregarPorEspecificacoes(especificacao, inclusoes);
        }

        public TEntidade Atualizar<TEntidade>(TEntidade objeto) where TEntidade : class
        {
            lock (sync)
            {
                Repositorio<TEntidade> repositorio = new Repositorio<TEntidade>(_contextoAtual);
                repositorio.Atualizar(objeto);
                // With no transaction object stored, the change is saved immediately; otherwise
                // Commit(true) is called on the repository instead.
                if (!PossuiTransacaoAberta())
                {
                    repositorio.SaveChanges();
                }
                else
                {
                    repositorio.Commit(true);
                }


                return objeto;
            }
        }

        public TEntidade Adicionar<TEntidade>(TEntidade objeto) where TEntidade : class
        {
            lock (sync)
            {
                Repositorio<TEntidade> repositorio = new Repositorio<TEntidade>(_contextoAtual);
                // The instance returned by the repository replaces the argument, so the caller
                // gets that one back.
                objeto = repositorio.Adicionar(objeto);
                if (!PossuiTransacaoAberta())
                {
                    repositorio.SaveChanges();
                }
                else
                {
                    repositorio.Commit(true);
                }

                return objeto;
            }
        }

        public TEntidade Remover<TEntidade>(TEntidade objeto) where TEntidade : class
        {
            lock (sync)
            {
                Repositorio<TEntidade> repositorio = new Repositorio<TEntidade>(_contextoAtual);
                repositorio.Remover(objeto);
                if (!PossuiTransacaoAberta())
                {
                    repositorio.SaveChanges();
                }
                else
                {
                    repositorio.Commit(true);
                }

                return objeto;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the supplied context does not implement
        /// IDisposable.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)_contextoAtual).Dispose();
        }

        /// <summary>
        /// Replaces any earlier transaction object and defaults to Serializable isolation; nothing
        /// in this class sets it back to null, so after the first call every later write takes the
        /// Commit(true) path.
        /// </summary>
        public IContextoTransacao BeginTransaction(IsolationLevel nivelIsolamento = IsolationLevel.Serializable)
        {
            _transacao = new ContextoTransacao(_contextoAtual, nivelIsolamento);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        public void NaoModificado<TEntidade>(TEntidade objeto) where TEntidade : class
        {
            lock (sync)
            {
                Repositorio<TEntidade> repositorio = new Repositorio<TEntidade>(_contextoAtual);
                repositorio.NaoModificado(objeto);
            }
        }

        /// <summary>
        /// Bypasses the repositories and the lock, handing the procedure name and positional
        /// arguments straight to the context.
        /// </summary>
        public TEntidade ExecutarProcedure<TEntidade>(string SPName, params object[] parametros)
        {
            return _contextoAtual.ExecutarProcedure<TEntidade>(SPName, parametros);
        }
    }
}
