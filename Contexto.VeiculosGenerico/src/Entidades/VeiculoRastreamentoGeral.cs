/*
 * Holds a tracking view of a vehicle: identity, operation, device, connection and ignition state,
 * last-packet time, pending alarm count and company, plus its last position.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
	public class VeiculoRastreamentoGeral
	{
		/// <summary>
		/// Creating an empty position here means PeriodicoUltimaPosicao is never null on a new
		/// instance unless it is later set to null.
		/// </summary>
		public VeiculoRastreamentoGeral()
		{
			PeriodicoUltimaPosicao = new VeiculoUltimaPosicao();
		}

		public int Codigo { get; set; }
		public int CodigoVeiculo { get; set; }
		public int CodigoOperacoes { get; set; }
		public int CodigoTipo { get; set; }
		public string Placa { get; set; }
		public string Identificador { get; set; }
		public string Descricao { get; set; }
		public string DescricaoOperacao { get; set; }
		public string NumeroSerie { get; set; }
		public DateTime? DataHoraUltimoPacote { get; set; }
		public string Conectado { get; set; }
		public string StatusIgnicao { get; set; }
		public int CodigoDispositivo { get; set; }
		public string Cor { get; set; }
		public int AlarmesPendentes { get; set; }
		public int CodigoEmpresa { get; set; }

		/// <summary>
		/// Excluded from database mapping, so it holds the empty default position until code
		/// replaces it.
		/// </summary>
		[NotMapped]
		public VeiculoUltimaPosicao PeriodicoUltimaPosicao { get; set; }
	}
}
