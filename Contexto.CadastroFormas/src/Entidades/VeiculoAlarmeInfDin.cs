/*
 * Holds one dynamic information value attached to an alarm. InformacoesAdicionais pairs these
 * values with parameters by ascending Codigo, so Codigo order decides which parameter each value
 * goes with.
 */
using System;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class VeiculoAlarmeInfDin
    {
        /// <summary>
        /// Propriedades
        /// </summary>
        public int Codigo { get; set; }
        public int? CodigoVeiculosAlarmes { get; set; }
        public string Informacao { get; set; }
        public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
        public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
    }
}
