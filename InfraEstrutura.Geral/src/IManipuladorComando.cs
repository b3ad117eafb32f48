/*
 * Handles one command type; Executar returns an untyped object, and BeginTransaction takes a
 * System.Transactions isolation level.
 */
using System;
using System.Transactions;

namespace InfraEstrutura.Geral
{
    public interface IManipuladorComando<TComando> : IDisposable where TComando : Comando
    {

        object Executar(TComando comando);

        IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted);

        bool PossuiTransacaoAberta();
    }
}
