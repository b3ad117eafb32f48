/*
 * Pairs a vehicle code with its maintenance and reserve text values.
 */
namespace Dominio.VeiculosGenerico.ObjetoValor
{
    public class VeiculoManutencao
    {
        public int CodigoVeiculo { get; set; }
        public string Manutencao { get; set; }
        public string Reserva { get; set; }

    }
}
