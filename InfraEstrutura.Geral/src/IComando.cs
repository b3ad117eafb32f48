/*
 * Gives each command a read-only Guid identity, with no setter in the contract.
 */
using System;

namespace InfraEstrutura.Geral
{
    public interface IComando
    {
        Guid Id { get; }
    }
}
