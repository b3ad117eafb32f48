/*
 * Describes one alarm parameter. When InformacoesAdicionais builds its "description: value" lines,
 * CodigoParametro order decides which dynamic information value this parameter is paired with.
 */
using System;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class VeiculoAlarmeParametro
    {
        public virtual VeiculoATelemetriaMotorista VeiculoAlarmeTelemetria { get; set; }
        public virtual VeiculoAlarme VeiculosAlarmes { get; set; }
        /// <summary>
        /// Propriedades
        /// </summary>
        public long CodigoParametro { get; set; }
        public string DescricaoParametro { get; set; }
        public int? CodigoAlarme { get; set; }
    }

}
