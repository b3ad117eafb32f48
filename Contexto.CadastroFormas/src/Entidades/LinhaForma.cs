namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Classe que representa a linha forma;
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaForma
	{
		#region Propriedades

		/// <summary>
		/// Codigo da LinhaForma
		/// </summary>
		public int Codigo
		{ get; set; }
		
		/// <summary>
		/// Codigo da Forma
		/// </summary>
		public int CodigoForma
		{ get; set; }
		
		/// <summary>
		/// Linha
		/// </summary>
		public Linha Linha
		{ get; set; }
		
		/// <summary>
		/// Forma
		/// </summary>
		public Forma Forma
		{ get; set; }
		
		/// <summary>
		/// Codigo da Linha
		/// </summary>
		public int CodigoLinha
		{ get; set; }
		
		/// <summary>
		/// Propriedade que armazena o codigo do grupo das interseccoes de acordo com som a forma.;
		/// </summary>
		public int CodigoGrupo
		{ get; set; }
		#endregion
	} // Fim da classe LinhaForma
}
