namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Classe utilizada para representar as coordenadas de uma forma;
	/// </summary>
	[System.SerializableAttribute()]
	public class FormaCoordenada
	{
		#region Propriedades
		
		/// <summary>
		/// Codigo da coordenada
		/// </summary>
		public int Codigo
		{ get; set; }
		
		/// <summary>
		/// CodigoForma
		/// </summary>
		public int? CodigoForma
		{ get; set; }
		
		/// <summary>
		/// Latitude
		/// </summary>
		public double Latitude
		{ get; set; }
		
		/// <summary>
		/// Longitude
		/// </summary>
		public double Longitude
		{ get; set; }
		
		/// <summary>
		/// Sequencia
		/// </summary>
		public int Sequencia
		{ get; set; }

		#endregion

		#region Referências

		/// <summary>
		/// Propriedade de relacionamento com a Forma;
		/// </summary>
		public virtual Forma Forma
		{ get; set; }

		#endregion	
	} // Fim da classe FormaCoordenada
}
