using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class FiltroUsuarioVeiculo
	{
		#region Construtor / Destrutor

		/// <summary>
		/// Only these four strings start empty. Linhas, StatusAlarme, OperacoesCores and ZoomClicar
		/// stay null until assigned.
		/// </summary>
		public FiltroUsuarioVeiculo()
		{
			TiposAlarmesTelemetria = string.Empty;
			Operacoes = string.Empty;
			Veiculos = string.Empty;
			Dispositivos = string.Empty;
			DataHora = DateTime.Now;
		}

		#endregion

		#region Propriedades
		
		public int Codigo
		{ get; set; }

		public int CodigoUsuario
		{ get; set; }

		public string Veiculos
		{ get; set; }

		public string Operacoes
		{ get; set; }

		public string Linhas
		{ get; set; }
		
		public string TiposAlarmesTelemetria
		{ get; set; }

		public string Dispositivos
		{ get; set; }

		public DateTime? DataHora
		{ get; set; }

		/// <summary>
		/// This is null when no day count is set, which is distinct from 0.
		/// </summary>
		public int? QtdDiasAnteriores
		{ get; set; }

		public string StatusAlarme
		{ get; set; }

		public string OperacoesCores
		{ get; set; }

		public int ZoomMarkers
		{ get; set; }

		public int QtdMarkers
		{ get; set; }

		public string ZoomClicar
		{ get; set; }

		public int QtdDeslize
		{ get; set; }

		/// <summary>
		/// This dictionary is not created by the constructor, so it is null on a new instance.
		/// </summary>
		public Dictionary<int, List<int>> OperacoesAlarmes
		{ get; set; }

		#endregion
		
		#region Referências
		
		public virtual Usuario Usuario
		{ get; set; }

		#endregion	
	} // Fim da classe FiltroUsuarioVeiculo
}
