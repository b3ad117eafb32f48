using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class VeiculoAlarmeInfDin
    {
        public int Codigo { get; set; }
        public int? CodigoVeiculosAlarmes { get; set; }
        public string Informacao { get; set; }

        /// <summary>
        /// Two navigations, but only one foreign code property is present.
        /// </summary>
        public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
        public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
    }
}
