/*
 * Serializable subclass of LinhaTerminal that adds no members of its own.
 */
using InfraEstrutura;
using System;
using Contexto.Operacao.Entidades;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class LinhaTerminalDE : LinhaTerminal
    {
    }
}
