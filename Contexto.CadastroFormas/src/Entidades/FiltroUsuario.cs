using System;
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Entidade que representa um Filtro Usuario
	/// </summary>
	[System.SerializableAttribute()]
	public class FiltroUsuario
	{
		
		#region Construtor / Destrutor
		
		/// <summary>
		/// Construtor da classe FiltroUsuario
		/// </summary>
		public FiltroUsuario()
		{
			// Every filter string starts empty rather than null, so code that reads or splits
			// these lists sees an empty filter on a new instance instead of failing on null.
			Terminais = string.Empty;
			Linhas = string.Empty;
			Veiculos = string.Empty;
			Tabelas = string.Empty;
			TiposAlarmes = string.Empty;
			StatusFcv = string.Empty;
			StatusAlarme = string.Empty;
			// DataHora is set to local time at construction, not to UTC, so comparing it with
			// stored UTC values gives a shift equal to the server's offset. The nullable type
			// allows null only when it is set explicitly afterwards.
			DataHora = DateTime.Now;
			LinhasOrigens = string.Empty;
			Operacoes = string.Empty;
			Motoristas = string.Empty;
			EstadosFCVAtiva = string.Empty;
			// LinhasOrigens and the other strings are initialised too, but LinhasUsuario is not;
			// that list stays null until assigned, so callers must check it before use.
			EstadosFCVFinalizada = string.Empty;
			
		}
		
		#endregion
		
		#region Propriedades
		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define CodigoUsuario
		/// </summary>
		public int CodigoUsuario
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define Terminais
		/// </summary>
		public string Terminais
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define Linhas
		/// </summary>
		public string Linhas
		{ get; set; }

		/// <summary>
		///  Obtém ou define Linhas de Origens
		/// </summary>
		public string LinhasOrigens
		{ get; set; }

		/// <summary>
		///  Obtém ou define Operacoes
		/// </summary>
		public string Operacoes
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define Veiculos
		/// </summary>
		public string Veiculos
		{ get; set; }

		/// <summary>
		///  Obtém ou define Tabelas
		/// </summary>
		public string Tabelas
		{ get; set; }

		/// <summary>
		///  Obtém ou define TiposAlarmes
		/// </summary>
		public string TiposAlarmes
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define StatusFcv
		/// </summary>
		public string StatusFcv
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define StatusAlarme
		/// </summary>
		public string StatusAlarme
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define DataHora
		/// </summary>
		public DateTime? DataHora
		{ get; set; }
		
		/// <summary>
		///  Obtém ou define Motoristas
		/// </summary>
		public string Motoristas
		{ get; set; }

		/// <summary>
		///  Obtém ou define Status Viagens Atribuidas
		/// </summary>
		public string EstadosFCVAtiva
		{ get; set; }

		/// <summary>
		///  Obtém ou define Status Viagens Finalizadas
		/// </summary>
		public string EstadosFCVFinalizada
		{ get; set; }

		
		
		#endregion
		
		#region Referências
		
		/// <summary>
		///  Obtém ou define Usuario
		/// </summary>
		public virtual Usuario Usuario
		{ get; set; }

		/// <summary>
		///  Obtém ou define LinhasUsuario
		/// </summary>
		public List<int> LinhasUsuario
		{ get; set; }

	    #endregion	
	} // Fim da classe FiltroUsuario
}
