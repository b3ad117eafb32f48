namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Entidade que representa a relação de exclusão de cruzamento
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaEnlaceExclusao
	{
		#region Propriedades

		/// <summary>
		/// Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }

		/// <summary>
		/// Obtém ou define CodigoEnlace
		/// </summary>
		public int CodigoEnlace
		{ get; set; }

		/// <summary>
		/// Obtém ou define CodigoGrupo
		/// </summary>
		public int CodigoGrupo
		{ get; set; }

		/// <summary>
		/// Obtém ou define Apagado
		/// </summary>
		public string Apagado
		{ get; set; }

		#endregion

		#region Referências

		/// <summary>
		///  Obtém ou define LinhaEnlace
		/// </summary>
		public LinhaEnlace LinhaEnlace
		{ get; set; }

		#endregion

	}
}
