using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class LinhaEnlacePontoOnibus
	{
		#region Propriedades

		public int Codigo
		{ get; set; }

		public int CodigoEnlace
		{ get; set; }

		public int? CodigoGrupoEntidade
		{ get; set; }

		public int? Sequencia
		{ get; set; }

		public int? Distancia
		{ get; set; }

		/// <summary>
		/// This is double here but float? in LinhaEnlaceItinerario and EnlaceDesvioPonto.
		/// </summary>
		public double? DistanciaPercentual
		{ get; set; }

		#endregion

		#region Referências
		public virtual LinhaEnlace LinhaEnlace
		{ get; set; }

		public virtual ICollection<LinhaTerminalPontoOnibus> LinhasTerminaisPontosOnibus
		{ get; set; }

		#endregion
	}
}
