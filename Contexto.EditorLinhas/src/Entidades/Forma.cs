using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Entidades
{
	/// <summary>
	/// Center, radius and reference point are all nullable. A shape may lack any of them.
	/// </summary>
	[System.SerializableAttribute()]
	public class Forma
	{
		#region Propriedades
		
		public int Codigo
		{ get; set; }
		
		public string Cor
		{ get; set; }
		
		public int Tipo
		{ get; set; }
		
		public double? CentroLatitude
		{ get; set; }
		
		public double? CentroLongitude
		{ get; set; }
		
		public int? Raio
		{ get; set; }
		
		public string Apagado
		{ get; set; }
		
		public int? CodigoEmpresa
		{ get; set; }

		public string Descricao
		{ get; set; }

		public string Identificador
		{ get; set; }

		public double? ReferenciaLatitude
		{ get; set; }

		public double? ReferenciaLongitude
		{ get; set; }

		public int? CodigoFormaOrigem
		{ get; set; }

		public int StatusForma
		{ get; set; }

		/// <summary>
		/// FormaOrigem is a non-virtual self-reference tied to CodigoFormaOrigem. It is only filled
		/// when loaded explicitly.
		/// </summary>
		public Forma FormaOrigem
		{ get; set; }

		public DateTime? DataFinalizacao
		{ get; set; }

		#endregion

		#region Referências

		public virtual ICollection<FormaCoordenada> Coordenadas
		{ get; set; }
		
		public virtual ICollection<LinhaTerminalForma> LinhasTerminaisFormas
		{ get; set; }

		/// <summary>
		/// Unlike Coordenadas, this collection is not virtual and is never lazy-loaded.
		/// </summary>
		public ICollection<LinhaForma> LinhasFormas
		{ get; set; }

		public virtual List<TabelaVerticalRepositorioForma> TabVertRepFormas
		{ get; set; }
		#endregion

		#region Propriedades adicionais

		/// <summary>
		/// This value is not stored. It is lost whenever the shape is reloaded from the database.
		/// </summary>
		[NotMapped]
		public int CodigoGrupoEntidade
		{ get; set; }

		#endregion
	} // Fim da classe Forma
}
