namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class FormaCoordenada
	{
		#region Propriedades
		
		public int Codigo
		{ get; set; }
		
		/// <summary>
		/// CodigoForma is nullable in this model, so a point can exist without a shape.
		/// </summary>
		public int? CodigoForma
		{ get; set; }
		
		public double Latitude
		{ get; set; }
		
		public double Longitude
		{ get; set; }
		
		/// <summary>
		/// Sequencia is not nullable. An unset order reads as 0.
		/// </summary>
		public int Sequencia
		{ get; set; }

		#endregion

		#region Referências

		public virtual Forma Forma
		{ get; set; }

		#endregion	
	} // Fim da classe FormaCoordenada
}
