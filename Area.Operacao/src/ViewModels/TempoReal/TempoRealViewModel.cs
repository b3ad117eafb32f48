/*
 * Aggregates what the real-time view needs: the trip view models, current filters, available
 * filter sets, permission data, indicator visibility flags and operations.
 */
using Area.Operacao.Models;
using Contexto.Comum.Entidades;
using Dominio.Operacao.ObjetoValor;
using System.Collections.Generic;

namespace Area.Operacao.ViewModels.TempoReal
{
	public class TempoRealViewModel
	{
		/// <summary>
		/// Only FCVs, Filtros and Permissoes are created here; every other reference stays null
		/// until assigned.
		/// </summary>
		public TempoRealViewModel()
		{
			FCVs = new List<FcvViewModelTR>();
			Filtros = new FiltrosViewModel();
			Permissoes = new List<Perfil>();
		}

		public FiltrosViewModel Filtros { get; set; }

		public List<FcvViewModelTR> FCVs { get; set; }

		public Dominio.Operacao.ObjetoValor.FiltrosDisponiveisOP FiltrosDisponiveisTR { get; set; }

		public Dominio.Operacao.ObjetoValor.FiltrosDisponiveisFI FiltrosDisponiveisFI { get; set; }

		public int? PercentualCalculoPrevisao { get; set; }

		public Dominio.Operacao.ObjetoValor.FiltrosDisponiveis FiltrosDisponiveis { get; set; }

		public List<Perfil> Permissoes { get; set; }

		public PermissoesUsuario PermissoesUsuario { get; set; }

		public bool VisualizarSinalizadorTerminal { get; set; }

		public bool VisualizarInconformidadeTerminal { get; set; }

		public List<OperacaoModel> Operacoes { get; set; }
	}
}
