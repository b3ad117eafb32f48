/*
 * Describes an FCV record for a line, with its finish time and an optional scheduled departure.
 */
using System;

namespace Dominio.Terminais.ObjetoValor
{
    public class FcvOp
    {
        public int Codigo { get; set; }
        public int CodigoLinha { get; set; }
        public DateTime DataHoraFinalizacaoFcv { get; set; }
        public string DescricaoLinha { get; set; }
        public string IdentificadorLinha { get; set; }
        /// <summary>
        /// Only code in this assembly can set it. It stays null when no departure time is known.
        /// </summary>
        public DateTime? SaidaPrevista { get; internal set; }
    }
}
