/*
 * Describes one gallery photo of a demanda: its codes, a DateTime plus separate date and hour
 * strings, address, integer coordinates, URL, type and subtype, and the linked ApontamentoEvento.
 */
using System;

namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
	public class DemandaGaleria
	{
		
		public int Codigo { get; set; }

		
		public int CodigoApontamentoDemanda { get; set; }

		
		public DateTime Data { get; set; }

		
		public string DataFoto { get; set; }
		
		
		public string HoraFoto { get; set; }

		
		public string Endereco { get; set; }

		
		public int Latitude { get; set; }

		
		public int Longitude { get; set; }

		
		public string Url { get; set; }

		
		public int CodigoDemanda { get; set; }

		
		public ApontamentoEvento ApontamentoDemanda { get; set; }
		
		
		public string Tipo { get; set; }

		
		public string SubTipo { get; set; }



	}
}
