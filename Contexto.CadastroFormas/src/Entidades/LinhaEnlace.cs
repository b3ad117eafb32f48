using System;
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Entidade que representa a relação de enlaces da linha
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaEnlace
	{
		#region Propriedades

		/// <summary>
		/// Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }
		
		/// <summary>
		/// Obtém ou define CodigoLinha
		/// </summary>
		public int? CodigoLinha
		{ get; set; }
		
		/// <summary>
		/// Obtém ou define CodigoGrupoEntidadeIni
		/// </summary>
		public int CodigoGrupoEntidadeIni
		{ get; set; }
		
		/// <summary>
		/// Obtém ou define CodigoGrupoEntidadeFim
		/// </summary>
		public int CodigoGrupoEntidadeFim
		{ get; set; }

		/// <summary>
		/// Obtém ou define Apagado
		/// </summary>
		public string Apagado
		{ get; set; }

		/// <summary>
		/// Identificador
		/// </summary>
		public string Identificador
		{ get; set; }

		/// <summary>
		/// Descricao
		/// </summary>
		public string Descricao
		{ get; set; }

		/// <summary>
		/// DistanciaTotal
		/// </summary>
		public int? DistanciaTotal
		{ get; set; }

		/// <summary>
		/// Distancia de Afastamento Total
		/// </summary>
		public int? DistanciaAfastamento
		{ get; set; }

		/// <summary>
		/// CompressaoEntradaAtiva
		/// </summary>
		public int? CompressaoEntradaAtiva
		{ get; set; }

		/// <summary>
		/// CompressaoEntradaInativa
		/// </summary>
		public int? CompressaoEntradaInativa
		{ get; set; }

		/// <summary>
		/// CompressaoSaida
		/// </summary>
		public int? CompressaoSaida
		{ get; set; }

		/// <summary>
		/// TerminalSaida
		/// </summary>
		public int? TerminalSaida
		{ get; set; }

		/// <summary>
		/// ToleranciaChegadaAdiantada
		/// </summary>
		public DateTime? ToleranciaChegadaAdiantada
		{ get; set; }

		/// <summary>
		/// ToleranciaChegadaAtrasada
		/// </summary>
		public DateTime? ToleranciaChegadaAtrasada
		{ get; set; }

		/// <summary>
		/// ToleranciaSaidaAdiantada
		/// </summary>
		public DateTime? ToleranciaSaidaAdiantada
		{ get; set; }

		/// <summary>
		/// ToleranciaSaidaAtrasada
		/// </summary>
		public DateTime? ToleranciaSaidaAtrasada
		{ get; set; }

		/// <summary>
		/// IdentificadorGuid
		/// </summary>
		public string IdentificadorGuid
		{ get; set; }

		/// <summary>
		/// Obtém ou define VigenciaDe
		/// </summary>
		public DateTime? VigenciaDe
		{ get; set; }
		
		/// <summary>
		/// Obtém ou define VigenciaAte
		/// </summary>
		public DateTime? VigenciaAte
		{ get; set; }

		/// <summary>
		/// Plataforma
		/// </summary>
		public string Plataforma
		{ get; set; }

		/// <summary>
		/// Ativo
		/// </summary>
		public string Ativo
		{ get; set; }

		/// <summary>
		///  Obtém ou define DataFinalizado
		/// </summary>
		public DateTime? DataFinalizado
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoUsuario
		/// </summary>
		public int? CodigoUsuario
		{ get; set; }

		#endregion

		#region Referências

		/// <summary>
		///  Obtém ou define Linha
		/// </summary>
		public Linha Linha
		{ get; set; }

		/// <summary>
		///  Obtém ou define LinhasEnlacesItinerarios
		/// </summary>
		public virtual ICollection<LinhaEnlaceItinerario> LinhasEnlacesItinerarios
		{ get; set; }

		/// <summary>
		///  Obtém ou define EnlacesDesvios
		/// </summary>
		public virtual ICollection<EnlaceDesvio> EnlacesDesvios
		{ get; set; }

		/// <summary>
		///  Obtém ou define LinhasEnlacesPontosOnibus
		/// </summary>
		public virtual ICollection<LinhaEnlacePontoOnibus> LinhasEnlacesPontosOnibus
		{ get; set; }

		/// <summary>
		///  Obtém ou define LinhasEnlacesExclusao
		/// </summary>
		public virtual ICollection<LinhaEnlaceExclusao> LinhasEnlacesExclusao
		{ get; set; }

		#endregion
	}
}
