namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Entidade que representa o Linha/Entidade
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaEntidade
	{
		#region Propriedades

		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoLinha
		/// </summary>
		public int CodigoLinha
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoGrupoEntidade
		/// </summary>
		public int CodigoGrupoEntidade
		{ get; set; }

		/// <summary>
		///  Obtém ou define Apagado
		/// </summary>
		public string Apagado
		{ get; set; }

		/// <summary>
		/// Tipo
		/// </summary>
		public int? Tipo
		{ get; set; }

		/// <summary>
		/// Possui Ponto de Controle
		/// </summary>
		public string PossuiPontoControle
		{ get; set; }

		/// <summary>
		/// Ponto de Controle Latitude
		/// </summary>
		public int? PontoControleLatitude
		{ get; set; }

		/// <summary>
		/// Ponto de Controle Longitude
		/// </summary>
		public int? PontoControleLongitude
		{ get; set; }

		/// <summary>
		/// Ponto de Controle Raio
		/// </summary>
		public int? PontoControleRaio
		{ get; set; }

		/// <summary>
		/// CodigoRotograma
		/// </summary>
		public int? CodigoRotograma
		{ get; set; }

		/// <summary>
		/// VigenciaDe
		/// </summary>
		public System.DateTime? VigenciaDe
		{ get; set; }

		/// <summary>
		/// VigenciaAte
		/// </summary>
		public System.DateTime? VigenciaAte
		{ get; set; }

		/// <summary>
		/// PossuiRegraSentido
		/// </summary>
		public string PossuiRegraSentido
		{ get; set; }

		#endregion

		#region Referências

		/// <summary>
		/// Obtém ou define Linha
		/// </summary>
		public Linha Linha
		{ get; set; }
		#endregion
	}
}
