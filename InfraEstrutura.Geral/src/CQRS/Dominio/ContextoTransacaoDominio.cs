/*
 * Gives a domain context the same lifecycle as ContextoTransacao: a scope and a bound connection,
 * commit then complete, and dispose then close. Unlike that class, it passes the requested
 * isolation level, Serializable included, to the scope unchanged.
 */
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Data.Common;
using System.Transactions;

namespace InfraEstrutura.Geral.CQRS.Dominio
{
    public class ContextoTransacaoDominio<TContexto> : IContextoTransacao where TContexto : class
    {
        TransactionScope _transacao = null;
        IContextoComandoDominio<TContexto> _contexto = null;
        DbConnection _conexao = null;

        public ContextoTransacaoDominio(IContextoComandoDominio<TContexto> contexto, IsolationLevel nivelIsolamento = IsolationLevel.Serializable)
        {
            TransactionOptions opcoes = new TransactionOptions();
            opcoes.IsolationLevel = nivelIsolamento;            
            _transacao = new TransactionScope(TransactionScopeOption.Required, opcoes);
            _contexto = contexto;
            _conexao = InfraEstrutura.Geral.ContextoTransacao.AbrirConexao(contexto, _transacao);
        }

        public void Commit()
        {
            _contexto.Commit(false);
            // Completing after the context commit means a throwing commit leaves the scope to roll
            // back on Dispose.
            _transacao.Complete();
        }

        public void Dispose()
        {
            try { _transacao.Dispose(); }
            finally { _conexao?.Close(); }
            _contexto = null;            
        }
    }
}
