/*
 * Sends a command and returns its result: EnviarComando returns the concrete RespostaComando,
 * while EnviarComandoGenerico returns the IRespostaComando interface.
 */
using InfraEstrutura.Geral.CQRS.Comando;
using System;

namespace InfraEstrutura.Geral.BarramentoComando
{
    public interface IBarramentoComando : IDisposable
    {
        RespostaComando EnviarComando<TComando>(TComando comando) where TComando : Comando;
        IRespostaComando EnviarComandoGenerico<TComando>(TComando comando) where TComando : InfraEstrutura.Geral.Comando;
    }
}
