/*
 * Holds one recorded track point for a vehicle: times, scaled integer coordinates, speed, signal
 * strengths, sensor flags and meter readings. It also builds a lazily cached Posicao from the two
 * coordinates.
 */
using Area.Comum.Util;
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class HistoricoPonto
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        public DateTime? DataHora { get; set; }

        public DateTime? DataHoraGMT { get; set; }

        /// <summary>
        /// Coordinates are whole numbers scaled by one million; for example, a Latitude of
        /// -23550000 becomes -23.55 in Posicao.
        /// </summary>
        public int? Longitude { get; set; }

        public int? Latitude { get; set; }

        public int? Velocidade { get; set; }

        public int? SinalCelular { get; set; }

        public int? SinalGps { get; set; }

        public int CodigoPendencia { get; set; }

        public string Parado { get; set; }

        public int CodigoDispositivo {get;set;}

        public int? Frenagem { get; set; }

        public int? GiroMotor { get; set; }

        public float? Temperatura { get; set; }

        public TimeSpan? TempoMovimento { get; set; }

        public string Chuva { get; set; }

        public string AbriuPorta { get; set; }

        public string FechouPorta { get; set; }

        public double? Hodometro { get; set; }

        public double? HodometroSobra { get; set; }

        public long? Horimetro { get; set; }

        /// <summary>
        /// The position is computed once and cached; later changes to Latitude or Longitude do not
        /// reach it.
        /// </summary>
        private Posicao _posicao = null;
        public Posicao Posicao
        {
            get
            {
                // If either coordinate is null, the getter returns null and caches nothing, so a
                // later read after both are set still builds the position.
                if (_posicao == null && this.Latitude.HasValue && this.Longitude.HasValue)
                {
                    // A point without either coordinate has no position; 1000000 turns
                    // microdegrees into degrees.
                    _posicao = new Posicao(this.Latitude.Value / 1000000.00, this.Longitude.Value / 1000000.00);
                }
                return _posicao;
            }
        }
    }
}
