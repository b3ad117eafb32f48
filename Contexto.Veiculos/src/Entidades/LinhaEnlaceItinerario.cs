using System;

namespace Contexto.Veiculos.Entidades
{
	/// <summary>
	/// LinhaEnlaceItinerario
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaEnlaceItinerario : ICloneable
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
		/// Obtém ou define Latitude
		/// </summary>
		public int? Latitude
		{ get; set; }

		/// <summary>
		/// Obtém ou define Longitude
		/// </summary>
		public int? Longitude
		{ get; set; }

		/// <summary>
		/// Obtém ou define Distancia
		/// </summary>
		public int? Distancia
		{ get; set; }

		/// <summary>
		/// Obtém ou define DistanciaPercentual
		/// </summary>
		public float? DistanciaPercentual
		{ get; set; }

		/// <summary>
		/// Obtém ou define Sequencia
		/// </summary>
		public int? Sequencia
		{ get; set; }

		/// <summary>
		/// Obtém ou define CodigoRotograma
		/// </summary>
		public int? CodigoRotograma
		{ get; set; }

		#endregion

		#region Referências

		/// <summary>
		///  Obtém ou define LinhaEnlace
		/// </summary>
		public virtual LinhaEnlace LinhaEnlace
		{ get; set; }

		/// <summary>
		///  Obtém ou define Rotograma
		/// </summary>
		public virtual Rotograma Rotograma
		{ get; set; }

		#endregion

		/// <summary>
		/// Clonar Objeto
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// A shallow copy that keeps the same LinhaEnlace and Rotograma references and the same
			// Codigo; when it is added as a new point, reset Codigo and set the parent again if
			// the copy must not stay bound to the original enlace.
			return this.MemberwiseClone();
		}

	}
}
