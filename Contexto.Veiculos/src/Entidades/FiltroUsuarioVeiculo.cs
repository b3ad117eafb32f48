using System;
using System.Collections.Generic;

namespace Contexto.Veiculos.Entidades
{
	/// <summary>
	/// Entidade que representa um Filtro Usuario que fica na durabilidade de acesso
	/// </summary>
	[System.SerializableAttribute()]
	public class FiltroUsuarioVeiculo
	{
		#region Construtor / Destrutor

		/// <summary>
		/// Construtor da classe FiltroUsuarioVeiculo
		/// </summary>
		public FiltroUsuarioVeiculo()
		{
			// Only these four strings are set; Linhas, StatusAlarme, OperacoesCores and ZoomClicar
			// stay null, so code must check them for null before splitting.
			TiposAlarmesTelemetria = string.Empty;
			Operacoes = string.Empty;
			Veiculos = string.Empty;
			Dispositivos = string.Empty;
			// Local time at construction. OperacoesAlarmes is not created here, so it is null
			// until assigned. The int settings ZoomMarkers, QtdMarkers and QtdDeslize start at
			// zero.
			DataHora = DateTime.Now;
		}

		#endregion

		#region Propriedades
		
		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoUsuario
		/// </summary>
		public int CodigoUsuario
		{ get; set; }

		/// <summary>
		///  Obtém ou define Veiculos
		/// </summary>
		public string Veiculos
		{ get; set; }

		/// <summary>
		///  Obtém ou define Operacoes
		/// </summary>
		public string Operacoes
		{ get; set; }

		/// <summary>
		///  Obtém ou define Linhas
		/// </summary>
		public string Linhas
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define TiposAlarmesTelemetria
		/// </summary>
		public string TiposAlarmesTelemetria
		{ get; set; }

		/// <summary>
		///  Obtém ou define Dispositivos
		/// </summary>
		public string Dispositivos
		{ get; set; }

		/// <summary>
		///  Obtém ou define DataHora
		/// </summary>
		public DateTime? DataHora
		{ get; set; }

		/// <summary>
		/// QtdDiasAnteriores
		/// </summary>
		public int? QtdDiasAnteriores
		{ get; set; }

		/// <summary>
		///  Obtém ou define StatusAlarme
		/// </summary>
		public string StatusAlarme
		{ get; set; }

		/// <summary>
		///  Obtém ou define OperacoesCores
		/// </summary>
		public string OperacoesCores
		{ get; set; }

		/// <summary>
		///  Obtém ou define ZoomMarkers
		/// </summary>
		public int ZoomMarkers
		{ get; set; }

		/// <summary>
		///  Obtém ou define QtdMarkers
		/// </summary>
		public int QtdMarkers
		{ get; set; }

		/// <summary>
		///  Obtém ou define ZoomClicar
		/// </summary>
		public string ZoomClicar
		{ get; set; }

		/// <summary>
		///  Obtém ou define QtdDeslize
		/// </summary>
		public int QtdDeslize
		{ get; set; }

		/// <summary>
		///  Obtém ou define OperacoesAlarmes
		/// </summary>
		public Dictionary<int, List<int>> OperacoesAlarmes
		{ get; set; }

		#endregion
		
		#region Referências
		
		/// <summary>
		///  Obtém ou define Usuario
		/// </summary>
		public virtual Usuario Usuario
		{ get; set; }

		#endregion	
	} // Fim da classe FiltroUsuarioVeiculo
}
