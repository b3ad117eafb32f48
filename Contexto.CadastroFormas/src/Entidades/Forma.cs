using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Classe que representa uma forma
	/// </summary>
	[System.SerializableAttribute()]
	public class Forma
	{
		#region Propriedades
		
		/// <summary>
		/// Codigo da Forma
		/// </summary>
		public int Codigo
		{ get; set; }
		
		/// <summary>
		/// Cor
		/// </summary>
		public string Cor
		{ get; set; }
		
		/// <summary>
		/// Tipo
		/// </summary>
		public int Tipo
		{ get; set; }
		
		/// <summary>
		/// CentroLatitude
		/// </summary>
		public double? CentroLatitude
		{ get; set; }
		
		/// <summary>
		/// CentroLongitude
		/// </summary>
		public double? CentroLongitude
		{ get; set; }
		
		/// <summary>
		/// Raio
		/// </summary>
		public int? Raio
		{ get; set; }
		
		/// <summary>
		/// Apagado
		/// </summary>
		public string Apagado
		{ get; set; }
		
		/// <summary>
		/// CodigoEmpresa
		/// </summary>
		public int? CodigoEmpresa
		{ get; set; }

		/// <summary>
		/// Descricao
		/// </summary>
		public string Descricao
		{ get; set; }

		/// <summary>
		/// Identificador
		/// </summary>
		public string Identificador
		{ get; set; }

		/// <summary>
		/// ReferenciaLatitude
		/// </summary>
		public double? ReferenciaLatitude
		{ get; set; }

		/// <summary>
		/// ReferenciaLongitude
		/// </summary>
		public double? ReferenciaLongitude
		{ get; set; }

		/// <summary>
		/// CodigoFormaOrigem
		/// </summary>
		public int? CodigoFormaOrigem
		{ get; set; }

		/// <summary>
		/// StatusForma
		/// </summary>
		public int StatusForma
		{ get; set; }

		/// <summary>
		/// FormaOrigem
		/// </summary>
		public Forma FormaOrigem
		{ get; set; }

		/// <summary>
		/// Campo que guarda a data de finalizacao de uma forma-terminal
		/// </summary>
		public DateTime? DataFinalizacao
		{ get; set; }

		#endregion

		#region Referências

		/// <summary>
		/// Coordenadas
		/// </summary>
		public virtual ICollection<FormaCoordenada> Coordenadas
		{ get; set; }
		
		/// <summary>
		/// LinhasTerminaisFormas
		/// </summary>
		public virtual ICollection<LinhaTerminalForma> LinhasTerminaisFormas
		{ get; set; }

		/// <summary>
		/// LinhasFormas
		/// </summary>
		public ICollection<LinhaForma> LinhasFormas
		{ get; set; }

		/// <summary>
		/// TabVertRepFormas
		/// </summary>
		public virtual List<TabelaVerticalRepositorioForma> TabVertRepFormas
		{ get; set; }
		#endregion

		#region Propriedades adicionais

		/// <summary>
		///  Obtém ou define o código do grupo de entidade;
		/// </summary>
		[NotMapped]
		public int CodigoGrupoEntidade
		{ get; set; }

		#endregion
	} // Fim da classe Forma
}
