/*
 * Holds a vehicle-device link code and a CodigoUltimoPeriodico value, with navigation properties
 * to the VeiculoDispositivo and RastreamentoPeriodico entities.
 */
using System;

namespace Contexto.CadastroFormas.Entidades
{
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
