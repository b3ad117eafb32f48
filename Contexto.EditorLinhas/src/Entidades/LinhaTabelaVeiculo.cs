using System;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class LinhaTabelaVeiculo
	{
		#region Propriedades
		
		public int Codigo
		{ get; set; }
		
		public int CodigoLinhaTabela
		{ get; set; }
		
		public int CodigoVeiculo
		{ get; set; }			
		#endregion
		
		#region Referências
		
		/// <summary>
		/// Not virtual, so Entity Framework cannot lazy-load it.
		/// </summary>
		public LinhaTabela LinhaTabela
		{ get; set; }
		
		public Veiculo Veiculo
		{ get; set; }
		#endregion

		#region Dados Temporarios

		/// <summary>
		/// Nullable, so a link row can exist with no start or end time recorded.
		/// </summary>
		public DateTime? DataHoraInicio
		{ get; set; }

		public DateTime? DataHoraFim
		{ get; set; }

		public string IdentificadorVeiculo
		{ get; set; }

		#endregion
	} // Fim da classe LinhaTabelaVeiculo
}
