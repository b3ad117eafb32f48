/*
 * A PosicaoOP plus the CodigoFCV that QueueTaskAtualizacao uses as its coalescing key.
 */
using System;

namespace Dominio.Operacao.ObjetoValor.Eventos
{
    [Serializable]
    public class PosicaoAtualizacao : PosicaoOP
    {
        public int CodigoFCV { get; set; }
    }
}
