using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
	[SerializableAttribute()]
	public class Linha : ICloneable
	{
		#region Propriedades

		public int Codigo
		{ get; set; }

		public int Codigoempresa
		{ get; set; }

		public string Descricao
		{ get; set; }

		public string Identificador
		{ get; set; }

		public string Apagado
		{ get; set; }

		public string TipoComboio
		{ get; set; }

		public DateTime? MaximoAdiantadoIniciaFcv
		{ get; set; }
		
		public int? CodigoLinhaOrigem
		{ get; set; }
		
		public string Cor
		{ get; set; }
		
		public DateTime? VigenciaDe
		{ get; set; }
		
		public DateTime? VigenciaAte
		{ get; set; }

		public string Ativo
		{ get; set; }

		public string Atualizado
		{ get; set; }

		public DateTime? TempoIniciaFcvSegundoRt
		{ get; set; }

		#endregion Propriedades

		#region Referências

		/// <summary>
		/// Empresa, LinhasTabelas and LinhasTerminais are not virtual. They are filled only when
		/// loaded explicitly.
		/// </summary>
		public Empresa Empresa
		{ get; set; }
		
		public virtual ICollection<LinhaEnlace> LinhasEnlaces
		{ get; set; }
		
		public virtual ICollection<LinhaEntidade> LinhasEntidades
		{ get; set; }

		public virtual ICollection<Rotograma> Rotogramas
		{ get; set; }

		public ICollection<LinhaTabela> LinhasTabelas
		{ get; set; }

		public ICollection<LinhaTerminal> LinhasTerminais
		{ get; set; }

		public virtual ICollection<LinhaForma> LinhasFormas
		{ get; set; }

		public virtual ICollection<LinhaItinerario> LinhasItinerarios
		{ get; set; }
		#endregion Referências
		#region Dados temporários
		public string CriarItinerarioAutomatico
		{ get; set; }

		public string CriarPontoOnibusAutomatico
		{ get; set; }

		public string HomologarPontoOnibusAutomatico
		{ get; set; }

		public string AtivoANTT
		{ get; set; }

		/// <summary>
		/// Clone shares this array, so changing its bytes on a copy also changes the original.
		/// </summary>
		public byte[] Screenshot
		{ get; set; }
		
		#endregion

		public DateTime? DataUltimaAlteracao
		{ get; set; }

		#region Construtores
		/// <summary>
		/// MemberwiseClone makes a shallow copy. The copy keeps Codigo and shares Empresa and every
		/// collection instance, so adding to a copy's collection also changes the original's.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		#endregion
	} // Fim da classe Linha;
}
