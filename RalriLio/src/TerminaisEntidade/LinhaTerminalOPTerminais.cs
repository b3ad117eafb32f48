/*
 * A serializable property bag with no logic of its own; other code fills and reads every value.
 */
using System;

namespace RalriLio.TerminaisEntidade
{
    /// <summary>
    /// Enlace (terminal) da FCV no sinótico de terminais: horários previstos e a chegada realizada.
    /// </summary>
    [Serializable]
    public class LinhaTerminalOPTerminais
    {
        public int Codigo { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public int? CodigoLinha { get; set; }
        public string IdentificadorLinha { get; set; }
        public string DescricaoLinha { get; set; }
        public string IdentificadorTerminal { get; set; }
        public string IdentificadorProximoTerminal { get; set; }
        public string DescricaoTerminal { get; set; }
        public int? Distancia { get; set; }
        /// <summary>
        /// Unlike ChegadaRealizada, the planned arrival and departure times are not nullable, so an
        /// unset one reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ChegadaPrevista { get; set; }
        /// <summary>
        /// Null here means no realized arrival value was set.
        /// </summary>
        public DateTime? ChegadaRealizada { get; set; }
        public DateTime SaidaPrevista { get; set; }
    }
}
