using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class VeiculoAlarmeParametro
    {
        /// <summary>
        /// CodigoParametro is a long, unlike the int codes elsewhere. CodigoAlarme is nullable.
        /// </summary>
        public long CodigoParametro { get; set; }
        public string DescricaoParametro { get; set; }
        public int? CodigoAlarme { get; set; }

        public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
        public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
    }
}
