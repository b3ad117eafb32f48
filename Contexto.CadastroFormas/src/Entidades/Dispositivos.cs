/*
 * Represents a tracking device by serial number, with string flags for deletion, ignition status
 * and connection, and a device-type code. It also holds collections of its vehicle assignments,
 * periodic tracking records and sensor-status rows.
 */
namespace Contexto.CadastroFormas.Entidades
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class Dispositivos
    {
        public int Codigo { get; set; }
        public string NumeroSerie { get; set; }
        public string Apagado { get; set; }
        public string StatusIgnicao { get; set; }
        public int CodigoTipoDispositivo { get; set; }
        public string Conectado { get; set; }

        public virtual System.Collections.Generic.ICollection<VeiculoDispositivo> VeiculoDispositivo { get; set; }
        public virtual System.Collections.Generic.ICollection<RastreamentoPeriodico> RastreamentoPeriodico { get; set; }
        public virtual System.Collections.Generic.ICollection<DispositivoStatusSensores> StatusSensores { get; set; }
    }
}
