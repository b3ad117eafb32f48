namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// Points a vehicle-device link at its latest periodic tracking record.
    /// </summary>
    public class VeiculoDispositivoPeriodico
    {
        public int Codigo { get; set; }
        public int CodigoVeiculoDispositivo { get; set; }
        public int CodigoUltimoPeriodico { get; set; }

        public virtual VeiculoDispositivo VeiculoDispositivo { get; set; }
        public virtual RastreamentoPeriodico RastreamentoPeriodico { get; set; }
    }
}
