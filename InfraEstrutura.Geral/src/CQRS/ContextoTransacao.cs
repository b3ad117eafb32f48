/*
 * Wraps a command in a System.Transactions scope. The constructor opens the scope at the chosen
 * isolation level and keeps the connection AbrirConexao returns for it. Commit lets the context
 * commit and then marks the scope complete, and Dispose ends the scope and closes the connection.
 * Which of the two contexts is set depends on the constructor used. If Dispose runs without a
 * successful Commit, the scope rolls back.
 */
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Data.Common;
using System.Transactions;

namespace InfraEstrutura.Geral.CQRS
{
    public class ContextoTransacao<TContexto> : IContextoTransacao where TContexto : class
    {
        TransactionScope _transacao = null;
        IContextoComando _contexto = null;
        DbConnection _conexao = null;

        /// <summary>
        /// Set only by the domain constructor, while _contexto stays null; Commit picks the context
        /// by testing _contexto.
        /// </summary>
        IContextoComandoDominio<TContexto> _contextoDominio = null;

        public ContextoTransacao(IContextoComando contexto, IsolationLevel nivelIsolamento = IsolationLevel.Serializable)
        {
            TransactionOptions opcoes = new TransactionOptions();
            opcoes.IsolationLevel = nivelIsolamento;            
            // Required joins an ambient transaction when one exists instead of starting its own.
            _transacao = new TransactionScope(TransactionScopeOption.Required, opcoes);
            _contexto = contexto;
            _conexao = InfraEstrutura.Geral.ContextoTransacao.AbrirConexao(contexto, _transacao);
        }

        public ContextoTransacao(IContextoComandoDominio<TContexto> contexto, IsolationLevel nivelIsolamento = IsolationLevel.Serializable)
        {
            TransactionOptions opcoes = new TransactionOptions();
            // Firebird runs Serializable as table stability, which locks each table the command
            // reads against the writes of the handlers' own Dapper transactions; its snapshot
            // (RepeatableRead) keeps the reads stable without table locks.
            opcoes.IsolationLevel = nivelIsolamento == IsolationLevel.Serializable ? IsolationLevel.RepeatableRead : nivelIsolamento;
            _transacao = new TransactionScope(TransactionScopeOption.Required, opcoes);

            _contextoDominio = contexto;
            _conexao = InfraEstrutura.Geral.ContextoTransacao.AbrirConexao(contexto, _transacao);
        }

        public void Commit()
        {
            if (_contexto != null) {
                _contexto.Commit(false);
            }
            else {
                _contextoDominio.Commit(false);
            }
            
            // Reached only if the context commit did not throw; otherwise the scope stays
            // incomplete and Dispose rolls it back.
            _transacao.Complete();
        }
        
        public void Dispose()
        {
            // The finally closes the connection even when ending the scope throws.
            try { _transacao.Dispose(); }
            finally { _conexao?.Close(); }
            _contexto = null;            
        }
    }
}
