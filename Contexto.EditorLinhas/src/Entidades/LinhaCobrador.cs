namespace Contexto.EditorLinhas.Entidades
{
	/// <summary>
	/// Adds its own key to the inherited Funcionario fields and ties them to one LinhaTabela
	/// through CodigoLinhasTabela.
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaCobrador: Funcionario
	{
		#region Propriedades
		
		public int Codigo
		{ get; set; }
		
		public int CodigoLinhasTabela
		{ get; set; }

		#endregion

		#region Referências
		public LinhaTabela LinhaTabelaCobrador
		{ get; set; }
		#endregion	
		} // Fim da classe LinhaCobrador
}
