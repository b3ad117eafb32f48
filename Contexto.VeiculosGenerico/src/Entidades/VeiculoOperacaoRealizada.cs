/*
 * Pairs a vehicle code with an operation code under its own code.
 */
namespace Contexto.VeiculosGenerico.Entidades
{
	public class VeiculoOperacaoRealizada
	{
		public int Codigo { get; set; }
		public int CodigoVeiculo { get; set; }
		public int CodigoOperacao { get; set; }
	}
}
