namespace Contexto.EditorLinhas.Entidades
{
	/// <summary>
	/// Joins a Linha and a Forma through CodigoLinha and CodigoForma. Neither navigation is
	/// virtual, so neither is lazy-loaded.
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaForma
	{
		#region Propriedades

		public int Codigo
		{ get; set; }
		
		public int CodigoForma
		{ get; set; }
		
		public Linha Linha
		{ get; set; }
		
		public Forma Forma
		{ get; set; }
		
		public int CodigoLinha
		{ get; set; }
		
		public int CodigoGrupo
		{ get; set; }
		#endregion
	} // Fim da classe LinhaForma
}
