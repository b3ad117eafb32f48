/*
 * Pairs a vehicle code with its count of pending alarms.
 */
namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class VeiculoQuantidadeAlarmes
    {
        public int QuantidadePendentes { get; set; }
        public int CodigoVeiculo { get; set; }
    }
}
