using System;
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Entidade que representa a linha
	/// </summary>
	[SerializableAttribute()]
	public class Linha : ICloneable
	{
		
		#region Propriedades

		/// <summary>
		/// Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }

		/// <summary>
		/// Identificador da empresa
		/// </summary>
		public int Codigoempresa
		{ get; set; }

		/// <summary>
		/// Descricao da linha
		/// </summary>
		public string Descricao
		{ get; set; }

		/// <summary>
		/// Identificador da linha
		/// </summary>
		public string Identificador
		{ get; set; }

		/// <summary>
		/// Indica se está apagado
		/// </summary>
		public string Apagado
		{ get; set; }

		/// <summary>
		/// Tipo Comboio
		/// 1-Ativo/2-Inativo
		/// </summary>
		public string TipoComboio
		{ get; set; }

		/// <summary>
		/// MaximoAdiantadoIniciaFCV
		/// </summary>
		public DateTime? MaximoAdiantadoIniciaFcv
		{ get; set; }
		
		/// <summary>
		/// Obtém ou define CodigoLinhaOrigem
		/// </summary>
		public int? CodigoLinhaOrigem
		{ get; set; }
		
		/// <summary>
		/// Cor da linha
		/// </summary>
		public string Cor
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
		/// Ativo
		/// </summary>
		public string Ativo
		{ get; set; }

		/// <summary>
		/// Atualizado
		/// </summary>
		public string Atualizado
		{ get; set; }

		/// <summary>
		/// Tempo Inicia FCV Segundo RT
		/// </summary>
		public DateTime? TempoIniciaFcvSegundoRt
		{ get; set; }

		#endregion Propriedades

		#region Referências

		/// <summary>
		/// Relacionamento com a empresa
		/// </summary>
		public Empresa Empresa
		{ get; set; }
		
		/// <summary>
		/// Obtem a relacao de itinerarios da linha
		/// </summary>
		public virtual ICollection<LinhaEnlace> LinhasEnlaces
		{ get; set; }
		
		/// <summary>
		/// Obtem a relacao do gradeamento dos itinerários da linha
		/// </summary>
		public virtual ICollection<LinhaEntidade> LinhasEntidades
		{ get; set; }

		///<summary>
		/// Relacionamento com rotograma da linha
		///</summary>
		public virtual ICollection<Rotograma> Rotogramas
		{ get; set; }

		/// <summary>
		/// LinhasTabelas
		/// </summary>
		public ICollection<LinhaTabela> LinhasTabelas
		{ get; set; }

		/// <summary>
		/// LinhasTerminais
		/// </summary>
		public ICollection<LinhaTerminal> LinhasTerminais
		{ get; set; }

		/// <summary>
		/// Vincula as Linhas com as Formas;
		/// </summary>
		public virtual ICollection<LinhaForma> LinhasFormas
		{ get; set; }

		/// <summary>
		/// Propriedade que mapeia com as LinhasItinerarios
		/// </summary>
		public virtual ICollection<LinhaItinerario> LinhasItinerarios
		{ get; set; }
		#endregion Referências
		#region Dados temporários
		/// <summary>
		/// Atributo Criar Itinerario Automatico
		/// Guarda o tipo Atualizar ItinerariO quando o check indica para a operacao executar uma rotina de criação/atualização de itinerário missão.
		/// </summary>
		public string CriarItinerarioAutomatico
		{ get; set; }

		/// <summary>
		/// Atributo Criar Ponto Automatico
		/// Guarda o tipo Atualizar ItinerariO quando o check indica para a operacao executar uma rotina de criação/atualização de Ponto Missão.
		/// </summary>
		public string CriarPontoOnibusAutomatico
		{ get; set; }

		/// <summary>
		/// Guarda o tipo Homologar quando o check indica para a operacao executar uma rotina de Homologar Ponto Missão.
		/// </summary>
		public string HomologarPontoOnibusAutomatico
		{ get; set; }

		/// <summary>
		/// Atributo temporário.
		/// Guarda a imagem do mapa screenshot.
		/// </summary>
		public byte[] Screenshot
		{ get; set; }
		
		#endregion

			/// <summary>
		/// Data da Última Alteração da Missão;
		/// </summary>
		public DateTime? DataUltimaAlteracao
		{ get; set; }

		#region Construtores
		/// <summary>
		/// Clonar Objeto
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// The copy is shallow: Empresa, every collection and the Screenshot array are shared
			// with the original, so adding to LinhasEnlaces or editing Screenshot on the clone
			// also changes the source. Codigo is copied too, so a clone meant as a new row needs
			// its key reset before it is saved.
			return this.MemberwiseClone();
		}
		#endregion
	} // Fim da classe Linha;
}
