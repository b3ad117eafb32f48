namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Entidade representando o cobrador
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaCobrador: Funcionario
	{
		#region Propriedades
		
		/// <summary>
		/// Código do cobrador
		/// </summary>
		public int Codigo
		{ get; set; }
		
		/// <summary>
		/// CodigoLinhasTabela
		/// </summary>
		public int CodigoLinhasTabela
		{ get; set; }

		#endregion

		#region Referências
		/// <summary>
		/// LinhaTabelaCobrador
		/// </summary>
		public LinhaTabela LinhaTabelaCobrador
		{ get; set; }
		#endregion	
		} // Fim da classe LinhaCobrador
}
