using System;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class LinhaEnlaceItinerario : ICloneable
	{
		#region Propriedades

		public int Codigo
		{ get; set; }

		public int CodigoEnlace
		{ get; set; }

		public int? Latitude
		{ get; set; }

		public int? Longitude
		{ get; set; }

		public int? Distancia
		{ get; set; }

		/// <summary>
		/// This is float here but double in LinhaEnlacePontoOnibus. Copying from there needs an
		/// explicit narrowing cast.
		/// </summary>
		public float? DistanciaPercentual
		{ get; set; }

		public int? Sequencia
		{ get; set; }

		public int? CodigoRotograma
		{ get; set; }

		#endregion

		#region Referências

		public virtual LinhaEnlace LinhaEnlace
		{ get; set; }

		public virtual Rotograma Rotograma
		{ get; set; }

		#endregion

		/// <summary>
		/// MemberwiseClone makes a shallow copy. The copy keeps Codigo and shares LinhaEnlace and
		/// Rotograma with the original.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
