/*
 * Holds filter selections for the TempoReal view models: lists of selected terminals, lines,
 * vehicles, tables, alarm types, drivers, operations and trip states, with separate lists for
 * mobile. It also holds status strings, a sort order, the Indice and Quantidade strings and a
 * finishing date. The constructor gives every list and status string an empty value, so a fresh
 * instance reports no filter selected. The finishing date is stored as a DateTime and exchanged as
 * text through DataFinalizadoSelecionado.
 */
using System;
using System.Collections.Generic;

namespace Area.Operacao.ViewModels.TempoReal
{
	public class FiltrosViewModel
	{
		/// <summary>
		/// Defaults to the current date and time, so DataFinalizadoSelecionado yields today until
		/// it is set.
		/// </summary>
		private DateTime _datafinalizado = DateTime.Now;
		private string _dataFinalizadoSelecionado = string.Empty;

		public FiltrosViewModel()
		{
			TerminaisSelecionados = new List<string>();
			LinhasSelecionadas = new List<string>();
			VeiculosSelecionados = new List<string>();
			TabelasSelecionadas = new List<Dominio.Comum.ObjetoValor.ItemLista>();
			TiposAlarmesSelecionados = new List<string>();
			SubGrupoAtivas = new List<string>();
			StatusFCVSelecionado = string.Empty;
			StatusAlarmeSelecionado = string.Empty;
			MotoristasSelecionados = new List<string>();
			LinhasOrigensSelecionadas = new List<string>();
			OperacoesSelecionadas = new List<string>();
			EstadosFCVAtivaSelecionados = new List<string>();
			EstadosFCVInativaSelecionados = new List<string>();
			EstadosFCVFinalizadaSelecionados = new List<string>();
			Ordenar = string.Empty;
			// mobile
			StatusFCVSelecionadoMobile = new List<string>();
			StatusAlarmeSelecionadoMobile = new List<string>();
			EstadosFCVAtivaSelecionadosMobile = new List<string>();
			EstadosFCVInativaSelecionadosMobile = new List<string>();
			EstadosFCVFinalizadaSelecionadosMobile = new List<string>();
		}

		public List<string> SubGrupoAtivas { get; set; }

		public DateTime DataFinalizado
		{
			get
			{
				return _datafinalizado;
			}

			set
			{
				_datafinalizado = value;
			}
		}

		public string DataFinalizadoSelecionado
		{
			get
			{
				// Formats the stored DateTime, not the last string assigned, so a set value comes
				// back normalised to yyyy-MM-dd.
				return _datafinalizado.ToString("yyyy-MM-dd");
			}
			set
			{
				_dataFinalizadoSelecionado = value;
				// Expects at least three hyphen-separated numeric parts in year, month, day order.
				// Fewer parts, or non-numeric or out-of-range values, throw from the indexing,
				// Convert.ToInt32 or the DateTime constructor. The time of day becomes midnight.
				string[] dia = value.Split('-');
				_datafinalizado = new DateTime(Convert.ToInt32(dia[0]), Convert.ToInt32(dia[1]), Convert.ToInt32(dia[2]));
			}
		}
		
		public List<string> TerminaisSelecionados { get; set; }

		public List<string> LinhasSelecionadas { get; set; }

		public List<string> VeiculosSelecionados { get; set; }

		public List<Dominio.Comum.ObjetoValor.ItemLista> TabelasSelecionadas { get; set; }

		public List<string> TiposAlarmesSelecionados { get; set; }

		public string StatusFCVSelecionado { get; set; }

		public string StatusAlarmeSelecionado { get; set; }

		public string Ordenar { get; set; }

		public List<string> MotoristasSelecionados { get; set; }

		public string Indice { get; set; }

		public string Quantidade { get; set; }

		public bool ExisteFiltroSelecionado
		{
			get
			{				
				// True when any list is non-null and non-empty, or when either status string or
				// Ordenar is not blank. Indice, Quantidade and the date are ignored, so a sort
				// order alone counts as a filter.
				return ((TerminaisSelecionados != null && TerminaisSelecionados.Count > 0)
					|| (LinhasSelecionadas != null && LinhasSelecionadas.Count > 0)
					|| (LinhasOrigensSelecionadas != null && LinhasOrigensSelecionadas.Count > 0)
					|| (OperacoesSelecionadas != null && OperacoesSelecionadas.Count > 0)
					|| (VeiculosSelecionados != null && VeiculosSelecionados.Count > 0)
					|| (TabelasSelecionadas != null && TabelasSelecionadas.Count > 0)
					|| (TiposAlarmesSelecionados != null && TiposAlarmesSelecionados.Count > 0)
					|| (MotoristasSelecionados != null && MotoristasSelecionados.Count > 0)
					|| (EstadosFCVAtivaSelecionados != null && EstadosFCVAtivaSelecionados.Count > 0)
					|| (EstadosFCVInativaSelecionados != null && EstadosFCVInativaSelecionados.Count > 0)
					|| (EstadosFCVFinalizadaSelecionados != null && EstadosFCVFinalizadaSelecionados.Count > 0)
					|| (!string.IsNullOrWhiteSpace(StatusFCVSelecionado) || !string.IsNullOrWhiteSpace(StatusAlarmeSelecionado) || !string.IsNullOrWhiteSpace(Ordenar))
					|| (StatusFCVSelecionadoMobile != null && StatusFCVSelecionadoMobile.Count > 0)
					|| (StatusAlarmeSelecionadoMobile != null && StatusAlarmeSelecionadoMobile.Count > 0)
					|| (EstadosFCVAtivaSelecionadosMobile != null && EstadosFCVAtivaSelecionadosMobile.Count > 0)
					|| (EstadosFCVInativaSelecionadosMobile != null && EstadosFCVInativaSelecionadosMobile.Count > 0)
					|| (EstadosFCVFinalizadaSelecionadosMobile != null && EstadosFCVFinalizadaSelecionadosMobile.Count > 0));
			}
		}

		public List<string> LinhasOrigensSelecionadas { get; set; }

		public List<string> OperacoesSelecionadas { get; set; }

		public List<string> EstadosFCVAtivaSelecionados { get; set; }

		public List<string> EstadosFCVInativaSelecionados { get; set; }

		public List<string> EstadosFCVFinalizadaSelecionados { get; set; }

		public List<string> StatusFCVSelecionadoMobile { get; set; }

		public List<string> StatusAlarmeSelecionadoMobile { get; set; }

		public List<string> EstadosFCVAtivaSelecionadosMobile { get; set; }

		public List<string> EstadosFCVInativaSelecionadosMobile { get; set; }

		public List<string> EstadosFCVFinalizadaSelecionadosMobile { get; set; }
	}
}
