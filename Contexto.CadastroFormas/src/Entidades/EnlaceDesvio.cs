using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Enlace Desvio
	/// </summary>
	[System.SerializableAttribute()]
	public class EnlaceDesvio
	{
		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoEnlace
		/// </summary>
		public int CodigoEnlace
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoPontoInicial
		/// </summary>
		public int? CodigoPontoInicial
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoPontoFinal
		/// </summary>
		public int? CodigoPontoFinal
		{ get; set; }

		/// <summary>
		///  Obtém ou define Apagado
		/// </summary>
		public string Apagado
		{ get; set; }

		/// <summary>
		///  Obtém ou define Descricao
		/// </summary>
		public string Descricao
		{ get; set; }

		/// <summary>
		///  Obtém ou define LinhaEnlace
		/// </summary>
		public virtual LinhaEnlace LinhaEnlace
		{ get; set; }

		/// <summary>
		///  Obtém ou define Pontos
		/// </summary>
		public virtual ICollection<EnlaceDesvioPonto> Pontos
		{ get; set; }
	}
}
