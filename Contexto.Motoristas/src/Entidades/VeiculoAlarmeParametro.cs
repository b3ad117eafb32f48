using System;

namespace Contexto.Motoristas.Entidades
{
    [Serializable]
    public class VeiculoAlarmeParametro
    {
        public long CodigoParametro { get; set; }
        public string DescricaoParametro { get; set; }
        /// <summary>
        /// Optional key matched by the VeiculoAlarme and VeiculoATelemetriaMotorista mappings
        /// alike.
        /// </summary>
        public int? CodigoAlarme { get; set; }
    }
}
