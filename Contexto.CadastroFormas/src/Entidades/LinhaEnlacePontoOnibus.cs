using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Pontos de ônibus na viagem
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaEnlacePontoOnibus
	{
		#region Propriedades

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
		///  Obtém ou define CodigoGrupoEntidade
		/// </summary>
		public int? CodigoGrupoEntidade
		{ get; set; }

		/// <summary>
		///  Obtém ou define Sequencia
		/// </summary>
		public int? Sequencia
		{ get; set; }

		/// <summary>
		///  Obtém ou define Distancia
		/// </summary>
		public int? Distancia
		{ get; set; }

		/// <summary>
		///  Obtém ou define DistanciaPercentual
		/// </summary>
		public double? DistanciaPercentual
		{ get; set; }

		#endregion

		#region Referências
		/// <summary>
		/// Representa o Enlace;
		/// </summary>
		public virtual LinhaEnlace LinhaEnlace
		{ get; set; }

		/// <summary>
		/// Representa os TerminaisPontosOnibus;
		/// </summary>
		public virtual ICollection<LinhaTerminalPontoOnibus> LinhasTerminaisPontosOnibus
		{ get; set; }

		#endregion

	}

}
