/*
 * Holds a flat alarm row that ties an alarm code, its status and time to a vehicle, identifier and
 * operation, without navigation properties.
 */
using System;

namespace Contexto.VeiculosGenerico.Entidades
{
	public class VeiculoAlarmeRastreamentoGeral
	{
		public int CodigoAlarme { get; set; }
		public DateTime DataHoraAlarme { get; set; }
		public string Status { get; set; }
		public int CodigoVeiculo { get; set; }
		public string DescricaoAlarme { get; set; }
		public string Identificador { get; set; }
		public int CodigoOperacoes { get; set; }
	}
}
