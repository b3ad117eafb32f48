using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Entidades
{
	/// <summary>
	/// No navigation here is virtual, so none is lazy-loaded. Each is filled only when loaded
	/// explicitly.
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaTabela
	{
		#region Propriedades

		public int Codigo
		{ get; set; }

		public int? CodigoLinha
		{ get; set; }

		public string IdentificadorLinha
		{ get; set; }

		public string IdentificadorTabela
		{ get; set; }

		public string IdentificadorJornada
		{ get; set; }
		
		public string DescricaoLinha
		{ get; set; }

		/// <summary>
		/// ViagensPrevistas and ViagensRealizadas are double, while Viagens is float.
		/// </summary>
		public double? ViagensPrevistas
		{ get; set; }
		
		public double? ViagensRealizadas
		{ get; set; }

		public DateTime? DataExecucao
		{ get; set; }

		/// <summary>
		/// DataInsercao is not nullable, so an unassigned value reads as DateTime.MinValue.
		/// </summary>
		public DateTime DataInsercao
		{ get; set; }

		public DateTime? Ativacao
		{ get; set; }

		public DateTime? DataHoraFimRealizado
		{ get; set; }

		public float? Viagens
		{ get; set; }

		public string TipoVeiculo
		{ get; set; }

		public DateTime? DataHoraInicio
		{ get; set; }

		public string Carregado
		{ get; set; }

		public string StatusRemocao
		{ get; set; }

		public string Atualizado
		{ get; set; }

		public string Valido
		{ get; set; }

		public string Cancelado
		{ get; set; }

		public int? CodigoOperacao
		{ get; set; }

		public int? StatusIntegracao
		{ get; set; }

		public DateTime? DataHoraFimPrevisto
		{ get; set; }

		public int? TipoFimRealizado
		{ get; set; }
		#endregion

		#region Referências

		/// <summary>
		/// Linhas holds a single Linha, not a collection, and is tied to the nullable CodigoLinha.
		/// </summary>
		public Linha Linhas
		{ get; set; }

		public ICollection<LinhaTerminal> Terminais
		{ get; set; }

		/// <summary>
		/// Terminais and LinhasTerminaisOrigem are two separate LinhaTerminal collections. Items in
		/// one do not appear in the other by default.
		/// </summary>
		public ICollection<LinhaTerminal> LinhasTerminaisOrigem
		{ get; set; }

		public ICollection<VeiculoAlarme> VeiculosAlarmes
		{ get; set; }

		public ICollection<LinhaCobrador> LinhasCobradores
		{ get; set; }

		public ICollection<LinhaMotorista> LinhasMotoristas
		{ get; set; }
		
		public ICollection<LinhaTabelaVeiculo> LinhasTabelasVeiculos
		{ get; set; }
		#endregion
	} // Fim da classe LinhaTabela
}
