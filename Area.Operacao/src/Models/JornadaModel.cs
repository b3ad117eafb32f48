/*
 * Holds a journey's codes, identifiers and start and end times. When serialized with Json.NET, the
 * attributed raw parts are skipped, so only the two codes, the composed Descricao and DataExecucao
 * are written.
 */
using Newtonsoft.Json;
using System;

namespace Area.Operacao.Models
{
    public class JornadaModel
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }

        [JsonIgnore]
        public string IdentificadorLinha { get; set; }
        [JsonIgnore]
        public string IdentificadorTabela { get; set; }
        [JsonIgnore]
        public string IdentificadorJornada { get; set; }
        [JsonIgnore]
        public string DescricaoLinha { get; set; }
        [JsonIgnore]
        public DateTime IniJornada { get; set; }
        [JsonIgnore]
        public DateTime FimJornada { get; set; }

        public string Descricao
        {
            // Null parts become empty text: line "10", table null, journey "3" and description
            // "Centro" give "10//3 - Centro".
            get { return string.Format("{0}/{1}/{2} - {3}", IdentificadorLinha ?? "", IdentificadorTabela ?? "", IdentificadorJornada ?? "", DescricaoLinha ?? ""); }
        }

        /// <summary>
        /// Starts at the local time of construction unless the setter overwrites it.
        /// </summary>
        private DateTime _dataExecucao = DateTime.Now;
        public DateTime DataExecucao
        {
            get { return _dataExecucao; }
            set { _dataExecucao = value; }
        }
    }
}
