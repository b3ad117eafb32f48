/*
 * Pairs a vehicle code with its count of pending alarms.
 */
namespace Dominio.Veiculos.ObjetoValor
{
    public class VeiculoQuantidadeAlarmes
    {
        public VeiculoQuantidadeAlarmes() { }

        /// <summary>
        /// Sets both properties at once; the parameterless constructor leaves them 0.
        /// </summary>
        public VeiculoQuantidadeAlarmes(int codigoVeiculo, int quantidadePendentes) 
        {
            this.CodigoVeiculo = codigoVeiculo;
            this.QuantidadePendentes = quantidadePendentes;
        }

        public int QuantidadePendentes { get; set; }

        public int CodigoVeiculo { get; set; }
    }
}
