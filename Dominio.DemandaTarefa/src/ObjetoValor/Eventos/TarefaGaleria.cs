/*
 * Describes one gallery photo of a tarefa: apontamento, tarefa and photo codes, URL, integer
 * coordinates, timestamp, the linked ApontamentoEvento, and type and subtype text.
 */
using System;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;

namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
	public class TarefaGaleria
	{
		
		public int CodigoApontamento { get; set; }

		
		public int CodigoTarefa { get; set; }

		
		public string Url { get; set; }

		
		public int CodigoFoto { get; set; }

		
		public int Latitude { get; set; }

		
		public int Longitude { get; set; }

		
		public DateTime Data { get; set; }

		
		public ApontamentoEvento ApontamentoTarefa { get; set; }
		
		
		public string Tipo { get; set; }

		
		public string SubTipo { get; set; }


	}
}
