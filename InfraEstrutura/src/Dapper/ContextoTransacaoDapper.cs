using InfraEstrutura.Geral;
using System.Transactions;

namespace InfraEstrutura.Dapper
{
    /// <summary>
    /// Transação dos comandos que gravam só pelo Dapper: abre um TransactionScope, no qual as
    /// conexões abertas depois se alistam. Commit completa o escopo; Dispose sem Commit desfaz.
    /// </summary>
    public class ContextoTransacaoDapper : IContextoTransacao
    {
        private readonly TransactionScope _transacao = null;

        public ContextoTransacaoDapper(IsolationLevel nivelIsolamento = IsolationLevel.Serializable)
        {
            TransactionOptions opcoes = new TransactionOptions();
            opcoes.IsolationLevel = nivelIsolamento;
            _transacao = new TransactionScope(TransactionScopeOption.Required, opcoes);
        }

        public void Commit()
        {
            _transacao.Complete();
        }

        public void Dispose()
        {
            _transacao.Dispose();
        }
    }
}
