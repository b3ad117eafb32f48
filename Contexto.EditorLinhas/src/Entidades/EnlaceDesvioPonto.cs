using System;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class EnlaceDesvioPonto : ICloneable
	{
		public int Codigo
		{ get; set; }

		public int CodigoDesvio
		{ get; set; }

		public int? Latitude
		{ get; set; }

		public int? Longitude
		{ get; set; }

		public int? Distancia
		{ get; set; }

		public float? DistanciaPercentual
		{ get; set; }

		public int? Sequencia
		{ get; set; }

		public int? CodigoRotograma
		{ get; set; }

		public virtual EnlaceDesvio Desvio
		{ get; set; }

		public virtual Rotograma Rotograma
		{ get; set; }

		/// <summary>
		/// MemberwiseClone makes a shallow copy. The copy keeps Codigo and shares the same Desvio
		/// and Rotograma objects as the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
