/*
 * Command with a Guid Id that only a constructor can set; the parameterless constructor leaves it
 * at its default.
 */
using System;

namespace InfraEstrutura.Geral
{
    public class Comando : IComando
    {
        public Comando()
        {

        }

        public Comando(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; private set; }
    }
}
