namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Classe que representa a relação de Itinerários da linha;
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaItinerario
	{
		#region Propriedades

		/// <summary>
		/// Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }
		
		/// <summary>
		/// Obtém ou define Codigo da Linha;
		/// </summary>
		public int CodigoLinha
		{ get; set; }
		
		/// <summary>
		/// Status;
		/// </summary>
		public string Apagado
		{ get; set; }
		
		/// <summary>
		/// VigenciaDe
		/// </summary>
		public System.DateTime? VigenciaDe
		{ get; set; }
		
		/// <summary>
		/// VigenciaAte
		/// </summary>
		public System.DateTime? VigenciaAte
		{ get; set; }

		#endregion

		#region Referências

		/// <summary>
		/// Obtém ou define a Linha;
		/// </summary>
		public virtual Linha Linha
		{ get; set; }

		#endregion	
	} // Fim da classe LinhaItinerario
}
