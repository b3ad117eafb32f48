/*
 * Reports a real-time command outcome for one vehicle: status and response text plus a list of
 * positions.
 */
using System.Collections.Generic;

namespace Dominio.SetoresShape.ObjetoValor.Eventos
{
    public class TStatusComandoTempoReal
    {
        public int CodigoVeiculo { get; set; }
        public IList<TPosicao> Posicoes { get; set; }
        public string Status { get; set; }
        public string RespostaComando { get; set; }
    }
}
