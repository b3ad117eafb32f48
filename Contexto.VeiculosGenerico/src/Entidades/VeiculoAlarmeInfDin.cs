/*
 * One dynamic information text of an alarm, linked to VeiculoAlarme by the nullable
 * CodigoVeiculosAlarmes. VeiculoAlarme.InformacoesAdicionais orders these by Codigo and pairs them
 * with parameters.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class VeiculoAlarmeInfDin
    {
        public Int32 Codigo { get; set; }
        public Int32? CodigoVeiculosAlarmes { get; set; }
        public String Informacao { get; set; }

        public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
        public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
    }
}
