using System;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class LinhaJornadaTrocaVeiculo
	{
		public Int32 Codigo
		{ get; set; }

		public Int32 CodigoJornada
		{ get; set; }

		public Int32 CodigoVeiculo
		{ get; set; }

		/// <summary>
		/// DataExecucao and DataHoraInicio are not nullable, while DataHoraFim is, so only the end
		/// may be absent.
		/// </summary>
		public DateTime DataExecucao
		{ get; set; }
		
		public DateTime DataHoraInicio
		{ get; set; }

		public DateTime? DataHoraFim
		{ get; set; }

		public string Apagado
		{ get; set; }

		public string Aplicado
		{ get; set; }

		public DateTime? DataHoraInsercao
		{ get; set; }

		#region Referências

		public virtual Veiculo Veiculo
		{ get; set; }
		#endregion
	}
}
