/*
 * Serializable pairing of a vehicle code with a new operation's code and description.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class NovaOperacaoVeiculo
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoOperacao { get; set; }
        public string DescricaoOperacao { get; set; }
    }
}
