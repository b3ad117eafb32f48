using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class RastreamentoHistorico
    {
        public int Codigo { get; set; } 

        public int CodigoVeiculo { get; set; } 

        public DateTime? DataHora { get; set; } 

        /// <summary>
        /// Coordinates are integers, so scaling them to degrees needs floating-point arithmetic.
        /// Dividing first as int truncates.
        /// </summary>
        public int? Longitude { get; set; } 

        public int? Latitude { get; set; } 

        public int? Velocidade { get; set; } 

        public int? SinalCelular { get; set; } 

        public int? SinalGps { get; set; } 

        public int CodigoPendencia { get; set; }

        /// <summary>
        /// This and the other flag fields are strings, not bool, so callers compare the stored
        /// text.
        /// </summary>
        public string Parado { get; set; }

        public int CodigoDispositivo { get; set; }

        public int? Frenagem { get; set; }

        public int? GiroMotor { get; set; }

        public float? Temperatura { get; set; }

        public TimeSpan? TempoMovimento { get; set; }

        public string Chuva { get; set; }

        public string AbriuPorta { get; set; }

        public string FechouPorta { get; set; }
    }
}
