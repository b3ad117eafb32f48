/*
 * Serializable data holder with a code, a link code, optional start and end point codes and
 * indexes, a parent LinhaEnlace and a collection of EnlaceDesvioPonto items.
 */
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class EnlaceDesvio
	{
		public int Codigo
		{ get; set; }

		public int CodigoEnlace
		{ get; set; }

		public int? CodigoPontoInicial
		{ get; set; }

		public int? CodigoPontoFinal
		{ get; set; }

		public string Apagado
		{ get; set; }

		public string Descricao
		{ get; set; }

		public int? IndexInicial
		{ get; set; }

		public int? IndexFinal
		{ get; set; }

		public virtual LinhaEnlace LinhaEnlace
		{ get; set; }

		public virtual ICollection<EnlaceDesvioPonto> Pontos
		{ get; set; }
	}
}
