using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class VeiculoAlarmeInfDin
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Nullable, so VeiculosAlarmes may be null.
        /// </summary>
        public int? CodigoVeiculosAlarmes { get; set; }
        public string Informacao { get; set; }
        public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
        public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
    }
}
