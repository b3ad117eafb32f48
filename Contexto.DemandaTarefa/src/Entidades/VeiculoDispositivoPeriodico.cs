/*
 * Pairs a vehicle-device code with the code of its latest periodic tracking record.
 */
namespace Contexto.DemandaTarefa.Entidades
{
    public class VeiculoDispositivoPeriodico
    {
        public int Codigo { get; set; }
        public int CodigoVeiculoDispositivo { get; set; }
        public int CodigoUltimoPeriodico { get; set; }
    }
}
