using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Informação dinâmica de um alarme de veículo (VEICULOS_ALARMES_INF_DIN).
    /// </summary>
    [Serializable]
    public class VeiculoAlarmeInfDin
    {
        public int Codigo { get; set; }
        public int? CodigoVeiculosAlarmes { get; set; }
        public string Informacao { get; set; }

        public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
        public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
    }
}
