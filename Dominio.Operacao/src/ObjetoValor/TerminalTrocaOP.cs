/*
 * Serializable model of exchange terminals: a line title plus rows holding each terminal's code,
 * description, optional coordinates and garage.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class TerminalTrocaOP
    {
        public string TituloLinha { get; set; }
        public List<TerminalTrocaOPDados> DadosTerminalTroca { get; set; }
    }

    [Serializable]
    public class TerminalTrocaOPDados
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Null coordinates mean no position is known.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string Garagem { get; set; }
    }
}
