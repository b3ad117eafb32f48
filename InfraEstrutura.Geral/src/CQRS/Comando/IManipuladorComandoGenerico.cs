/*
 * Handles one command type and returns an IRespostaComando, with a settable logger and calls to
 * start and check a transaction.
 */
using System;
using System.Transactions;

namespace InfraEstrutura.Geral.CQRS.Comando
{
    public interface IManipuladorComandoGenerico<TComando> : IDisposable where TComando : InfraEstrutura.Geral.Comando
    {
        IRespostaComando Executar(TComando comando);

        ILogger Logger { get; set; }

        void BeginTransaction();

        bool PossuiTransacaoAberta();

    }
}
