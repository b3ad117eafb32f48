using System;

namespace Contexto.Veiculos.Entidades
{
	/// <summary>
	/// Ponto do Desvio
	/// </summary>
	[System.SerializableAttribute()]
	public class EnlaceDesvioPonto : ICloneable
	{
		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoDesvio
		/// </summary>
		public int CodigoDesvio
		{ get; set; }

		/// <summary>
		///  Obtém ou define Latitude
		/// </summary>
		public int? Latitude
		{ get; set; }

		/// <summary>
		///  Obtém ou define Longitude
		/// </summary>
		public int? Longitude
		{ get; set; }

		/// <summary>
		///  Obtém ou define Distancia
		/// </summary>
		public int? Distancia
		{ get; set; }

		/// <summary>
		///  Obtém ou define DistanciaPercentual
		/// </summary>
		public float? DistanciaPercentual
		{ get; set; }

		/// <summary>
		///  Obtém ou define Sequencia
		/// </summary>
		public int? Sequencia
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoRotograma
		/// </summary>
		public int? CodigoRotograma
		{ get; set; }

		/// <summary>
		///  Obtém ou define Desvio
		/// </summary>
		public virtual EnlaceDesvio Desvio
		{ get; set; }

		/// <summary>
		///  Obtém ou define Rotograma
		/// </summary>
		public virtual Rotograma Rotograma
		{ get; set; }

		/// <summary>
		/// Clonar Objeto
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// MemberwiseClone is shallow: the copy shares the same Desvio and Rotograma objects
			// with the source, so changing one of them through the copy also changes it for the
			// original. The value fields, Codigo included, are copied as they are, so a clone
			// saved as a new row must have its key cleared first, or it collides with the source.
			return this.MemberwiseClone();
		}
	}
}
