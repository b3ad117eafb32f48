using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;


namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Entidade que representa a tabela de viagem da linha
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaTabela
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
		public int? CodigoLinha
		{ get; set; }

		/// <summary>
		/// Identificador Linha
		/// </summary>
		public string IdentificadorLinha
		{ get; set; }

		/// <summary>
		/// Identificador Tabela
		/// </summary>
		public string IdentificadorTabela
		{ get; set; }

		/// <summary>
		/// Identificador Jornada
		/// </summary>
		public string IdentificadorJornada
		{ get; set; }
		
		/// <summary>
		/// Descrição da linha
		/// </summary>
		public string DescricaoLinha
		{ get; set; }

		/// <summary>
		/// Viagens Previstas
		/// </summary>
		public double? ViagensPrevistas
		{ get; set; }
		
		/// <summary>
		/// Viagens Realizadas
		/// </summary>
		public double? ViagensRealizadas
		{ get; set; }

		/// <summary>
		/// Obtém ou define DataExecucao
		/// </summary>
		public DateTime? DataExecucao
		{ get; set; }

		/// <summary>
		/// Obtém ou define DataInsercao
		/// </summary>
		public DateTime DataInsercao
		{ get; set; }

		/// <summary>
		/// Obtém ou define Ativacao
		/// </summary>
		public DateTime? Ativacao
		{ get; set; }

		/// <summary>
		/// DataHoraFimRealizado
		/// </summary>
		public DateTime? DataHoraFimRealizado
		{ get; set; }

		/// <summary>
		/// Viagens
		/// </summary>
		public float? Viagens
		{ get; set; }

		/// <summary>
		/// Tipo Veiculo
		/// </summary>
		public string TipoVeiculo
		{ get; set; }

		/// <summary>
		/// DataHoraInicio
		/// </summary>
		public DateTime? DataHoraInicio
		{ get; set; }

		/// <summary>
		/// Carregado
		/// </summary>
		public string Carregado
		{ get; set; }

		/// <summary>
		/// StatusRemocao
		/// </summary>
		public string StatusRemocao
		{ get; set; }

		/// <summary>
		/// Atualizado
		/// </summary>
		public string Atualizado
		{ get; set; }

		/// <summary>
		/// Válido
		/// </summary>
		public string Valido
		{ get; set; }

		/// <summary>
		/// Cancelado
		/// </summary>
		public string Cancelado
		{ get; set; }

		/// <summary>
		/// CodigoOperacao
		/// </summary>
		public int? CodigoOperacao
		{ get; set; }

		/// <summary>
		/// Status da atualização solicitada pela Integração servidor
		/// </summary>
		public int? StatusIntegracao
		{ get; set; }

		
		/// <summary>
		/// Obtem ou define DataHoraFimPrevisto
		/// </summary>
		public DateTime? DataHoraFimPrevisto
		{ get; set; }

		/// <summary>
		/// Obtem ou define o tipo de fim realizado
		/// </summary>
		public int? TipoFimRealizado
		{ get; set; }
		#endregion

		#region Referências

		/// <summary>
		/// Obtém ou define Linhas
		/// </summary>
		public Linha Linhas
		{ get; set; }
		
		/// <summary>
		/// Obtém ou define Operacao
		/// </summary>
		[NotMapped]
		public Operacoes Operacao
		{ get; set; }
		
		/// <summary>
		/// Obtém ou define Terminais
		/// </summary>
		public ICollection<LinhaTerminal> Terminais
		{ get; set; }

		/// <summary>
		/// LinhasTerminaisOrigem
		/// </summary>
		public ICollection<LinhaTerminal> LinhasTerminaisOrigem
		{ get; set; }

		/// <summary>
		/// VeiculosAlarmes
		/// </summary>
		public ICollection<VeiculoAlarme> VeiculosAlarmes
		{ get; set; }

		/// <summary>
		/// LinhasCobradores
		/// </summary>
		public ICollection<LinhaCobrador> LinhasCobradores
		{ get; set; }

		/// <summary>
		/// LinhasMotoristas
		/// </summary>
		public ICollection<LinhaMotorista> LinhasMotoristas
		{ get; set; }
		
		/// <summary>
		/// Obtem o veiculo programados na tabela
		/// </summary>
		public ICollection<LinhaTabelaVeiculo> LinhasTabelasVeiculos
		{ get; set; }
		
		#endregion
		
	} // Fim da classe LinhaTabela
}
