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

        public virtual Dispositivos Dispositivo { get; set; }
        public virtual ICollection<VeiculoDispositivoPeriodico> VeiculoDispositivoPeriodico { get; set; }
    }
}
