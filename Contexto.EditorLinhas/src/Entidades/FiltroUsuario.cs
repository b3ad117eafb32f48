using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class FiltroUsuario
	{
		#region Construtor / Destrutor
		
		/// <summary>
		/// Every string filter starts empty rather than null, so a new filter can be read without
		/// null checks.
		/// </summary>
		public FiltroUsuario()
		{
			Terminais = string.Empty;
			Linhas = string.Empty;
			Veiculos = string.Empty;
			Tabelas = string.Empty;
			TiposAlarmes = string.Empty;
			StatusFcv = string.Empty;
			StatusAlarme = string.Empty;
			// DataHora takes the local time at construction, so a new filter is never null here
			// even though the property is nullable.
			DataHora = DateTime.Now;
			LinhasOrigens = string.Empty;
			Operacoes = string.Empty;
			Motoristas = string.Empty;
			EstadosFCVAtiva = string.Empty;
			EstadosFCVFinalizada = string.Empty;
		}
		
		#endregion
		
		#region Propriedades
		public int Codigo
		{ get; set; }
		
		public int CodigoUsuario
		{ get; set; }
		
		public string Terminais
		{ get; set; }
		
		public string Linhas
		{ get; set; }

		public string LinhasOrigens
		{ get; set; }

		public string Operacoes
		{ get; set; }
		
		public string Veiculos
		{ get; set; }

		public string Tabelas
		{ get; set; }

		public string TiposAlarmes
		{ get; set; }
		
		public string StatusFcv
		{ get; set; }
		
		public string StatusAlarme
		{ get; set; }
		
		public DateTime? DataHora
		{ get; set; }
		
		public string Motoristas
		{ get; set; }

		public string EstadosFCVAtiva
		{ get; set; }

		public string EstadosFCVFinalizada
		{ get; set; }

		#endregion
		
		#region Referências
		
		public virtual Usuario Usuario
		{ get; set; }

		/// <summary>
		/// LinhasUsuario is not initialized by the constructor and stays null until assigned.
		/// </summary>
		public List<int> LinhasUsuario
		{ get; set; }

	    #endregion	
	} // Fim da classe FiltroUsuario
}
