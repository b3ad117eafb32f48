/*
 * Holds one periodic report from a device: its time, position, speed, stopped flag, and odometer
 * and hour-meter counters, with nullable readings.
 */
using System;
using System.Collections.Generic;

namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// Periodic tracking record reported by a device, pointed at by the vehicle-device links.
    /// </summary>
    public class RastreamentoPeriodico
    {
        public int Codigo { get; set; }
        public int CodigoDispositivo { get; set; }
        /// <summary>
        /// Nullable, so a report can exist without a vehicle.
        /// </summary>
        public int? CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public int? Longitude { get; set; }
        public int? Latitude { get; set; }
        public int? Velocidade { get; set; }
        public string Parado { get; set; }
        public int? Hodometro1 { get; set; }
        public int? Hodometro2 { get; set; }
        public int? Horimetro { get; set; }

        /// <summary>
        /// Virtual navigations let Entity Framework proxies load the device and the links on first
        /// access.
        /// </summary>
        public virtual Dispositivos Dispositivo { get; set; }
        public virtual ICollection<VeiculoDispositivoPeriodico> VeiculoDispositivoPeriodico { get; set; }
    }
}
