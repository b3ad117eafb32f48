namespace Contexto.Veiculos.Entidades
{
	/// <summary>
	/// Entidade que representa o motorista
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaMotorista: Funcionario
	{
		#region Propriedades
		
		/// <summary>
		/// Código do motorista
		/// </summary>
		public int Codigo
		{ get; set; }
	
		/// <summary>
		/// Obtem ou define o valor que ligacao da tabela na linha
		/// </summary>
		public int CodigoLinhasTabela
		{ get; set; }
		#endregion

		#region Referências
		/// <summary>
		/// Obtem ou define a linha
		/// </summary>
		public LinhaTabela LinhaTabelaMotorista
		{ get; set; }
		#endregion	
	} // Fim da classe LinhaMotorista
}
