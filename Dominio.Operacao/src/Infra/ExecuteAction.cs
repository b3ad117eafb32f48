/*
 * Pairs a callback with the position update it will receive when QueueTaskAtualizacao runs it.
 */
using Dominio.Operacao.ObjetoValor.Eventos;
using System;

namespace Dominio.Operacao.Infra
{
    public class ExecuteAction
    {
        public Action<PosicaoAtualizacao> Action { get; set; }
        public PosicaoAtualizacao PosicaoAtualizacao { get; set; }
    }
}
