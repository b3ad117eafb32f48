using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Último periódico recebido de um dispositivo do veículo (VEICULOSDISPOSITIVOS_PERIODICO).
    /// </summary>
    [Serializable]
    public class VeiculoDispositivoPeriodico
    {
        public int Codigo { get; set; }
        public int CodigoVeiculoDispositivo { get; set; }
        public int CodigoUltimoPeriodico { get; set; }

        public virtual VeiculoDispositivo VeiculoDispositivo { get; set; }
        public virtual RastreamentoPeriodico RastreamentoPeriodico { get; set; }
    }
}
