using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Entidade que representa um dispositivo evento
	/// </summary>
	[System.SerializableAttribute()]
	public class DispositivosEventos
	{
		/// <summary>
		/// Construtor da classe DispositivosEventos
		/// </summary>
		public DispositivosEventos()
		{
			// Only AlarmesEventos is created here, so DispositivosEventosParans stays null on a
			// new instance until it is assigned or filled by lazy loading; code that adds to it
			// must create the collection first.
			AlarmesEventos = new List<AlarmeEvento>();
		}
		#region Propriedades

		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoTipoDispositivo
		/// </summary>
		public int CodigoTipoDispositivo
		{ get; set; }

		/// <summary>
		///  Obtém ou define Endereco
		/// </summary>
		public int Endereco
		{ get; set; }

		/// <summary>
		///  Obtém ou define Descricao
		/// </summary>
		public string Descricao
		{ get; set; }

		/// <summary>
		///  Obtém ou define Posicao
		/// </summary>
		public int Posicao
		{ get; set; }

		/// <summary>
		///  Obtém ou define DispararAlarme
		/// </summary>
		public string DispararAlarme
		{ get; set; }

		/// <summary>
		///  Obtém ou define Apagado
		/// </summary>
		public string Apagado
		{ get; set; }

		/// <summary>
		///  Obtém ou define Inativo
		/// </summary>
		public string Inativo
		{ get; set; }

		/// <summary>
		///  Obtém ou define Identificador
		/// </summary>
		public string Identificador
		{ get; set; }

		/// <summary>
		/// Obtém ou define EventoConcatenado
		/// </summary>
		public string EventoConcatenado
		{ get; set; }

		/// <summary>
		/// Obtém ou define VisivelPlanoViagemEventos
		/// </summary>
		public string VisivelPlanoViagemEventos
		{ get; set; }

		/// <summary>
		/// Obtém ou define VisivelPlanoViagemPC
		/// </summary>
		public string VisivelPlanoViagemPC
		{ get; set; }

		/// <summary>
		/// Obtém ou define VisivelPlanoViagemRTS
		/// </summary>
		public string VisivelPlanoViagemRTS
		{ get; set; }

		/// <summary>
		/// Obtém ou define VisivelPlanoViagemCES
		/// </summary>
		public string VisivelPlanoViagemCES
		{ get; set; }

		/// <summary>
		/// Obtém ou define InstanciaExecucao
		/// </summary>
		public string InstanciaExecucao
		{ get; set; }

		/// <summary>
		/// Tipo do evento
		/// </summary>
		public string TipoEvento
		{ get; set; }

		/// <summary>
		/// Typed as string like the other flags of this entity, so any value is accepted and no
		/// true or false meaning is enforced here.
		/// </summary>
		public string MostrarVelocidadeAlarme
		{ get; set; }

		#endregion
		#region Referências

		/// <summary>
		/// Declared virtual so Entity Framework can lazy-load it through a proxy; the constructor
		/// gives a new instance an empty list, so adding to it needs no null check.
		/// </summary>
		public virtual ICollection<AlarmeEvento> AlarmesEventos
		{ get; set; }

		/// <summary>
		/// Virtual for lazy loading, but never initialised by the constructor, so it is null on an
		/// instance built with new.
		/// </summary>
		public virtual ICollection<DispositivoEventoParam> DispositivosEventosParans
		{ get; set; }
		#endregion
	}
}
