using System;

namespace Contexto.Veiculos.Entidades
{
	/// <summary>
	/// Guarda as trocas de veículos na jornada
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaJornadaTrocaVeiculo
	{
		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public Int32 Codigo
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoJornada
		/// </summary>
		public Int32 CodigoJornada
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoVeiculo
		/// </summary>
		public Int32 CodigoVeiculo
		{ get; set; }

		/// <summary>
		///  Obtém ou define DataExecucao
		/// </summary>
		public DateTime DataExecucao
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define DataHoraInicio
		/// </summary>
		public DateTime DataHoraInicio
		{ get; set; }

		/// <summary>
		///  Obtém ou define DataHoraFim
		/// </summary>
		public DateTime? DataHoraFim
		{ get; set; }

		/// <summary>
		///  Obtém ou define Apagado
		/// </summary>
		public string Apagado
		{ get; set; }

		/// <summary>
		///  Obtém ou define Aplicado
		/// </summary>
		public string Aplicado
		{ get; set; }

		/// <summary>
		///  Obtém ou define DataHoraInsercao
		/// </summary>
		public DateTime? DataHoraInsercao
		{ get; set; }

		#region Referências

		/// <summary>
		///  Obtém ou define Veiculo
		/// </summary>
		public virtual Veiculo Veiculo
		{ get; set; }
		#endregion
	}
}
