/*
 * Summarises a vehicle's alarms per operation. The total is nullable and stays null when absent.
 */
namespace Contexto.VeiculosGenerico.Entidades
{
	public class VeiculoAlarmeResumo
	{
		public int Codigo { get; set; }
		public int CodigoVeiculo { get; set; }
		public int CodigoOperacao { get; set; }
		public string Status { get; set; }
		public int? TotalRastreamentoGeral { get; set; }
	}
}
