/*
 * Command bus contract: a caller sends a Comando subtype and gets back either a RespostaComando or
 * an IRespostaComando.
 */
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using System;

namespace InfraEstrutura.BarramentoComando.Contratos
{
    public interface IBarramentoComando : IDisposable
    {
        RespostaComando EnviarComando<TComando>(TComando comando) where TComando : Comando;
        IRespostaComando EnviarComandoGenerico<TComando>(TComando comando) where TComando : Comando;
    }
}
