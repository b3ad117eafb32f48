using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class LinhaEnlace
	{
		#region Propriedades

		public int Codigo
		{ get; set; }
		
		/// <summary>
		/// CodigoLinha is nullable, so a link can exist without a line. Linha is not virtual and is
		/// not lazy-loaded.
		/// </summary>
		public int? CodigoLinha
		{ get; set; }
		
		/// <summary>
		/// Both group codes are non-nullable ints. An unset start or end reads as 0.
		/// </summary>
		public int CodigoGrupoEntidadeIni
		{ get; set; }
		
		public int CodigoGrupoEntidadeFim
		{ get; set; }

		public string Apagado
		{ get; set; }

		public string Identificador
		{ get; set; }

		public string Descricao
		{ get; set; }

		public int? DistanciaTotal
		{ get; set; }

		public int? DistanciaAfastamento
		{ get; set; }

		public int? CompressaoEntradaAtiva
		{ get; set; }

		public int? CompressaoEntradaInativa
		{ get; set; }

		public int? CompressaoSaida
		{ get; set; }

		public int? TerminalSaida
		{ get; set; }

		public DateTime? ToleranciaChegadaAdiantada
		{ get; set; }

		public DateTime? ToleranciaChegadaAtrasada
		{ get; set; }

		public DateTime? ToleranciaSaidaAdiantada
		{ get; set; }

		public DateTime? ToleranciaSaidaAtrasada
		{ get; set; }

		public string IdentificadorGuid
		{ get; set; }

		public DateTime? VigenciaDe
		{ get; set; }
		
		public DateTime? VigenciaAte
		{ get; set; }

		public string Plataforma
		{ get; set; }

		public string Ativo
		{ get; set; }

		public DateTime? DataFinalizado
		{ get; set; }

		public int? CodigoUsuario
		{ get; set; }

		#endregion

		#region Referências

		public Linha Linha
		{ get; set; }

		/// <summary>
		/// These four collections are virtual, so on a proxy they load on first access while the
		/// context is open.
		/// </summary>
		public virtual ICollection<LinhaEnlaceItinerario> LinhasEnlacesItinerarios
		{ get; set; }

		public virtual ICollection<EnlaceDesvio> EnlacesDesvios
		{ get; set; }

		public virtual ICollection<LinhaEnlacePontoOnibus> LinhasEnlacesPontosOnibus
		{ get; set; }

		public virtual ICollection<LinhaEnlaceExclusao> LinhasEnlacesExclusao
		{ get; set; }

		#endregion
	}
}
