/*
 * Holds one vehicle position reading, with a nullable timestamp, integer coordinates and speed,
 * and descriptive text.
 */
using System;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class VeiculoPosicao
    {
        public int CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        /// <summary>
        /// Data gives dd/MM/yyyy and Hora gives HH:mm from the same DataHora. When it is null, they
        /// fall back to __/__/__ and __:__ respectively.
        /// </summary>
        public String Data
        {
            get
            {
                return DataHora.HasValue ? DataHora.Value.ToString("dd/MM/yyyy") : "__/__/__";
            }
        }
        public String Hora
        {
            get
            {
                return DataHora.HasValue ? DataHora.Value.ToString("HH:mm") : "__:__";
            }
        }
        public Int32? Latitude { get; set; }
        public Int32? Longitude { get; set; }
        public String Identificador { get; set; }
        public String Descricao { get; set; }
        public String Placa { get; set; }
        public Int32? Velocidade { get; set; }
        public String Logradouro { get; set; }
        public String Motorista { get; set; }
        public int CodigoTipo { get; set; }
        public string Operacao { get; set; }
    }
}
