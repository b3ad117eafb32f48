/*
 * Serializable FcvOP subtype that ContainerEventos carries as FCV updates.
 */
using System;

namespace Dominio.Operacao.ObjetoValor.Eventos
{
    [Serializable]
    public class FcvAtualizacao : FcvOP
    {
    }
}
