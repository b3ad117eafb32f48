/*
 * Pairs a demanda code with a status string, both given to the constructor and still settable
 * afterwards.
 */
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;

namespace Dominio.DemandaTarefa.ObjetoValor.Eventos
{
	public class DemandaStatus
	{
		public DemandaStatus(int codigoDemanda, string statusApontamento)
		{
			CodigoDemanda = codigoDemanda;
			Status = statusApontamento;
		}

		public int CodigoDemanda { get; set; }

		public string Status { get; set; }
	}
}
