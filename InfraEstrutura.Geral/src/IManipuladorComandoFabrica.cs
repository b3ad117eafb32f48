/*
 * Resolves the handler for a command type, either the object-returning IManipuladorComando or the
 * generic variant that returns IRespostaComando.
 */
using InfraEstrutura.Geral.CQRS.Comando;
using System;

namespace InfraEstrutura.Geral
{
    public interface IManipuladorComandoFabrica : IDisposable
    {
        IManipuladorComando<TComando> GetComando<TComando>() where TComando : Comando;
        IManipuladorComandoGenerico<TComando> GetComandoGenerico<TComando>() where TComando : Comando;
    }
}
