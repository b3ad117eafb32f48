using System;

namespace Contexto.Motoristas.Entidades
{
    [Serializable]
    public class VeiculoAlarmeInfDin
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Optional key that the VeiculoAlarme and VeiculoATelemetriaMotorista mappings both point
        /// their collections at.
        /// </summary>
        public int? CodigoVeiculosAlarmes { get; set; }
        public string Informacao { get; set; }
    }
}
