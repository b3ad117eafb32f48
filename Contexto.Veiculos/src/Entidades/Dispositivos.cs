using System;
using System.Collections.Generic;

namespace Contexto.Veiculos.Entidades
{
    /// <summary>
    /// Tracking device with its vehicle links, periodic tracking rows and sensor status.
    /// </summary>
    [Serializable]
    public class Dispositivos
    {
        public virtual ICollection<VeiculoDispositivo> VeiculoDispositivo { get; set; }
        public virtual ICollection<RastreamentoPeriodico> RastreamentoPeriodico { get; set; }
        public virtual ICollection<DispositivoStatusSensores> StatusSensores { get; set; }

        public int Codigo { get; set; }
        public string NumeroSerie { get; set; }
        public string Apagado { get; set; }
        /// <summary>
        /// Ignition and connection state are strings, not bools.
        /// </summary>
        public string StatusIgnicao { get; set; }
        public int CodigoTipoDispositivo { get; set; }
        public string Conectado { get; set; }
    }
}
