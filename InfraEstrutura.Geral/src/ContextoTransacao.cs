using System;
using System.Data.Common;
using System.Data.Entity;
using System.Transactions;

namespace InfraEstrutura.Geral
{
    /// <summary>
    /// Opens an ambient TransactionScope on construction; work done through the context before
    /// Dispose joins it.
    /// </summary>
    public class ContextoTransacao : IContextoTransacao, IDisposable
    {
        private readonly TransactionScope _transacao = null;
        private IContexto _contexto = null;
        private readonly DbConnection _conexao = null;

        /// <summary>
        /// Serializable is the default isolation, the strictest level, so concurrent readers and
        /// writers may block each other.
        /// </summary>
        public ContextoTransacao(
                IContexto contexto,
                IsolationLevel nivelIsolamento = IsolationLevel.Serializable
            )
        {
            var options = new TransactionOptions
            {
                IsolationLevel = nivelIsolamento
            };
            // Required joins an existing ambient transaction instead of starting a new one, and an
            // outer scope must then use a compatible isolation level.
            _transacao = new TransactionScope(TransactionScopeOption.Required, options);
            _contexto = contexto;
            _conexao = AbrirConexao(contexto, _transacao);
        }

        /// <summary>
        /// The Firebird client gives each connection opened in the scope a Firebird transaction of
        /// its own, and Serializable makes it lock whole tables without waiting; EF closes the
        /// connection after each operation and the pool may then hand another one over. The
        /// context's connection is therefore opened here and kept until the scope ends, so all its
        /// work runs in one Firebird transaction. A connection that cannot be opened ends the scope,
        /// so it is not left ambient on the thread.
        /// </summary>
        internal static DbConnection AbrirConexao(object contexto, TransactionScope transacao)
        {
            var conexao = (contexto as DbContext)?.Database.Connection;
            if (conexao == null || conexao.State == System.Data.ConnectionState.Open)
                return null;
            try
            {
                conexao.Open();
            }
            catch
            {
                transacao.Dispose();
                throw;
            }
            return conexao;
        }

        /// <summary>
        /// The context is flushed first so its writes fall inside the scope; Complete only marks
        /// the scope, and the commit happens at Dispose.
        /// </summary>
        public void Commit()
        {
            _contexto.Commit(false);
            _transacao.Complete();
        }

        /// <summary>
        /// Disposing without a prior Commit rolls the transaction back.
        /// </summary>
        public void Dispose()
        {
            try { _transacao.Dispose(); }
            finally { _conexao?.Close(); }
            _contexto = null;
        }
    }
}
