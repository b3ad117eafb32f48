using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Parâmetro de um alarme de veículo (VIEW_VEICULOS_ALARMES_PARAM).
    /// </summary>
    [Serializable]
    public class VeiculoAlarmeParametro
    {
        public long CodigoParametro { get; set; }
        public string DescricaoParametro { get; set; }
        /// <summary>
        /// Nullable because both navigations below are optional and share this one key; null leaves
        /// both unset.
        /// </summary>
        public int? CodigoAlarme { get; set; }

        public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
        public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
    }
}
