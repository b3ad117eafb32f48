/*
 * Result of a real-time command for a vehicle: a list of TPosicao samples, status text and the
 * command's response text.
 */
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class TStatusComandoTempoReal
    {
        public int CodigoVeiculo { get; set; }
        public System.Collections.Generic.IList<TPosicao> Posicoes { get; set; }
        public string Status { get; set; }
        public string RespostaComando { get; set; }
    }
}
