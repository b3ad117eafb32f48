/*
 * Holds one tracking history row for a vehicle, device and pending item: position, speed, engine,
 * braking, signal and temperature readings, plus door, rain and stopped flags stored as strings.
 */
using System;

namespace Contexto.DemandaTarefa.Entidades
{
    public class RastreamentoHistorico
    {       
        public string AbriuPorta { get; set; }
        public string Chuva { get; set; }
        public int Codigo { get; set; }
        public int CodigoDispositivo { get; set; }
        public int CodigoPendencia { get; set; }
        public int CodigoVeiculo { get; set; }
        /// <summary>
        /// Nearly every reading is nullable, so a row may carry only some values; Latitude and
        /// Longitude are int? as in RastreamentoPeriodico.
        /// </summary>
        public DateTime? DataHora { get; set; }
        public string FechouPorta { get; set; }
        public int? Frenagem { get; set; }
        public int? GiroMotor { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public string Parado { get; set; }
        public int? SinalCelular { get; set; }
        public int? SinalGps { get; set; }
        public float? Temperatura { get; set; }
        public TimeSpan? TempoMovimento { get; set; }
        public int? Velocidade { get; set; }
    }
}
