using System;

namespace Contexto.EditorLinhas.Entidades
{
    [Serializable]
    public class VeiculoAlarmeParametro
    {
        public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
        public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
        /// <summary>
        /// The parameter code is 64-bit. CodigoAlarme is a separate nullable int.
        /// </summary>
        public long CodigoParametro { get; set; }
        public string DescricaoParametro { get; set; }
        public int? CodigoAlarme { get; set; }
    }
}
