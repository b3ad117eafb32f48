/*
 * Links a vehicle and an operation to their number of pending alarms.
 */
namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class OperacaoVeiculoAlarmePendentes
    {
        public int CodigoVeiculo { get; set; }
        public int CodigoOperacao { get; set; }
        public int TotalAlarmesPendentes { get; set; }
    }
}
