/*
 * Serializable tracking-history record for one vehicle and device. It holds time, position, speed,
 * signal, braking, engine, temperature, door and meter readings, most of them nullable.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class RastreamentoHistorico
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public DateTime? DataHoraGMT { get; set; }
        /// <summary>
        /// Coordinates are integers rather than floating point, so the unit these integers use is
        /// set outside this class.
        /// </summary>
        public Int32? Longitude { get; set; }
        public Int32? Latitude { get; set; }
        public Int32? Velocidade { get; set; }
        public Int32? SinalCelular { get; set; }
        public Int32? SinalGps { get; set; }
        public Int32 CodigoPendencia { get; set; }
        public string Parado { get; set; }
        public Int32 CodigoDispositivo { get; set; }
        public Int32? Frenagem { get; set; }
        public Int32? GiroMotor { get; set; }
        public Single? Temperatura { get; set; }
        public TimeSpan? TempoMovimento { get; set; }
        public string Chuva { get; set; }
        public string AbriuPorta { get; set; }
        public string FechouPorta { get; set; }
        /// <summary>
        /// Here the odometer is a single nullable Double plus a separate HodometroSobra value, not
        /// the split integer pair that other entities in this namespace use.
        /// </summary>
        public Double? Hodometro { get; set; }
        public Double? HodometroSobra { get; set; }
        /// <summary>
        /// Horimetro is 64-bit here, while VeiculoAlarme stores it as Int32.
        /// </summary>
        public Int64? Horimetro { get; set; }        
    }
}
