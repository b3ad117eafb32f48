using System;

namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Classe que Representa a tabela de Viagem da Linha.
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaTabelaVeiculo
	{
		#region Propriedades
		
		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define CodigoLinhaTabela
		/// </summary>
		public int CodigoLinhaTabela
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define CodigoVeiculo
		/// </summary>
		public int CodigoVeiculo
		{ get; set; }			
		#endregion
		
		#region Referências
		
		/// <summary>
		/// Relacionamento com LinhaTabela;
		/// </summary>
		public LinhaTabela LinhaTabela
		{ get; set; }
		
		/// <summary>
		/// Relacionamento com o Veiculo;
		/// </summary>
		public Veiculo Veiculo
		{ get; set; }
		#endregion

		#region Dados Temporarios

		/// <summary>
		/// Temporary value, not covered by the Propriedades region; it is nullable because a
		/// vehicle can lack this data.
		/// </summary>
		public DateTime? DataHoraInicio
		{ get; set; }

		/// <summary>
		/// A null DataHoraFim leaves the vehicle's period with no end.
		/// </summary>
		public DateTime? DataHoraFim
		{ get; set; }

		/// <summary>
		/// Kept as a string beside CodigoVeiculo; nothing here keeps the two in step, so whoever
		/// sets one must set the other.
		/// </summary>
		public string IdentificadorVeiculo
		{ get; set; }

		#endregion
	} // Fim da classe LinhaTabelaVeiculo
}
