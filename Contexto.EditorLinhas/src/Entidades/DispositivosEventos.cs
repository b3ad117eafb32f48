/*
 * Holds one device event row, which DispositivosEventosMap stores in DISPOSITIVOS_EVENTOS. Most of
 * its string members are mapped there as required fixed-length single-character flags. Two
 * collections point to related alarm events and event parameters.
 */
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class DispositivosEventos
	{
		/// <summary>
		/// Only AlarmesEventos starts as an empty list, so alarm events can be added to a new
		/// instance without a null check; DispositivosEventosParans stays null until it is assigned
		/// or loaded.
		/// </summary>
		public DispositivosEventos()
		{
			AlarmesEventos = new List<AlarmeEvento>();
		}
		#region Propriedades

		public int Codigo
		{ get; set; }

		public int CodigoTipoDispositivo
		{ get; set; }

		public int Endereco
		{ get; set; }

		public string Descricao
		{ get; set; }

		public int Posicao
		{ get; set; }

		public string DispararAlarme
		{ get; set; }

		public string Apagado
		{ get; set; }

		public string Inativo
		{ get; set; }

		public string Identificador
		{ get; set; }

		public string EventoConcatenado
		{ get; set; }

		public string VisivelPlanoViagemEventos
		{ get; set; }

		public string VisivelPlanoViagemPC
		{ get; set; }

		public string VisivelPlanoViagemRTS
		{ get; set; }

		public string VisivelPlanoViagemCES
		{ get; set; }

		public string InstanciaExecucao
		{ get; set; }

		/// <summary>
		/// TipoEvento is mapped as a required fixed three-character column, so a shorter code may
		/// come back padded with spaces.
		/// </summary>
		public string TipoEvento
		{ get; set; }

		public string MostrarVelocidadeAlarme
		{ get; set; }

		#endregion
		#region Referências

		public virtual ICollection<AlarmeEvento> AlarmesEventos
		{ get; set; }

		public virtual ICollection<DispositivoEventoParam> DispositivosEventosParans
		{ get; set; }
		#endregion
	}
}
