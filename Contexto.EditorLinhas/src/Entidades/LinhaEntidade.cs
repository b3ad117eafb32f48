using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class LinhaEntidade
	{
		#region Propriedades

		public int Codigo
		{ get; set; }

		public int CodigoLinha
		{ get; set; }

		public int CodigoGrupoEntidade
		{ get; set; }

		public string Apagado
		{ get; set; }

		public int? Tipo
		{ get; set; }

		public string PossuiPontoControle
		{ get; set; }

		/// <summary>
		/// The control point fields are nullable ints, so a line entity can carry none of them.
		/// </summary>
		public int? PontoControleLatitude
		{ get; set; }

		public int? PontoControleLongitude
		{ get; set; }

		public int? PontoControleRaio
		{ get; set; }

		public int? CodigoRotograma
		{ get; set; }

		public System.DateTime? VigenciaDe
		{ get; set; }

		public System.DateTime? VigenciaAte
		{ get; set; }

		public string PossuiRegraSentido
		{ get; set; }

		/// <summary>
		/// Descricao and IsEditando are not stored. They reset to null and false whenever the
		/// entity is reloaded.
		/// </summary>
		[NotMapped]
		public string Descricao
		{ get; set; }

		[NotMapped]
		public bool IsEditando
		{ get; set; }

		#endregion

		#region Referências

		public Linha Linha
		{ get; set; }
		#endregion
	}
}
