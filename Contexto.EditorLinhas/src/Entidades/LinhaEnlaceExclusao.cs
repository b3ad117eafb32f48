namespace Contexto.EditorLinhas.Entidades
{
	/// <summary>
	/// Marks a group as excluded from one link. CodigoEnlace is required, and LinhaEnlace is not
	/// lazy-loaded.
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaEnlaceExclusao
	{
		#region Propriedades

		public int Codigo
		{ get; set; }

		public int CodigoEnlace
		{ get; set; }

		public int CodigoGrupo
		{ get; set; }

		public string Apagado
		{ get; set; }

		#endregion

		#region Referências

		public LinhaEnlace LinhaEnlace
		{ get; set; }

		#endregion
	}
}
