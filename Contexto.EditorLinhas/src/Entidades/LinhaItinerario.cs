namespace Contexto.EditorLinhas.Entidades
{
	/// <summary>
	/// A dated itinerary of one line. Both validity bounds are nullable, so either may be open.
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaItinerario
	{
		#region Propriedades

		public int Codigo
		{ get; set; }
		
		public int CodigoLinha
		{ get; set; }
		
		public string Apagado
		{ get; set; }
		
		public System.DateTime? VigenciaDe
		{ get; set; }
		
		public System.DateTime? VigenciaAte
		{ get; set; }

		#endregion

		#region Referências

		public virtual Linha Linha
		{ get; set; }

		#endregion	
	} // Fim da classe LinhaItinerario
}
