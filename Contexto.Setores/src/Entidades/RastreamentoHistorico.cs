/*
 * Stores one tracking reading of a vehicle from a device: local and GMT times, integer
 * coordinates, speed, signal levels, braking and engine values, temperature, door and rain flags,
 * odometer and hour meter readings, and Trena.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class RastreamentoHistorico
    {
        public int Codigo { get; set; }

        public int CodigoVeiculo { get; set; }

        /// <summary>
        /// Most readings here are nullable, so a sensor value that was not sent stays null instead
        /// of zero.
        /// </summary>
        public DateTime? DataHora { get; set; }

        public DateTime? DataHoraGMT { get; set; }

        public int? Longitude { get; set; }

        public int? Latitude { get; set; }

        public int? Velocidade { get; set; }

        public int? SinalCelular { get; set; }

        public int? SinalGps { get; set; }

        public int CodigoPendencia { get; set; }

        public string Parado { get; set; }

        public int CodigoDispositivo { get; set; }

        public int? Frenagem { get; set; }

        public int? GiroMotor { get; set; }

        public float? Temperatura { get; set; }

        public TimeSpan? TempoMovimento { get; set; }

        public string Chuva { get; set; }

        public string AbriuPorta { get; set; }

        public string FechouPorta { get; set; }

        /// <summary>
        /// Hodometro and HodometroSobra are doubles while Horimetro is a long, so arithmetic across
        /// them needs explicit conversions.
        /// </summary>
        public double? Hodometro { get; set; }

        public double? HodometroSobra { get; set; }

        public long? Horimetro { get; set; }
        
        public int? Trena { get; set; }
    }
}
