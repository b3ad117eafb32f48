/*
 * Finishes an FCV by operator: end time is the local clock when constructed, end type is Operador
 * cast to int, and Atualizado starts true.
 */
using System;
namespace Dominio.Operacao.Especificacao.Comandos {
	public class FinalizarFCVComando {
		public FinalizarFCVComando(int codigoFCV) {
			CodigoFCV = codigoFCV;
			DataFimRealizado = DateTime.Now;
			TipoFimRealizado = (int)Enumeradores.TipoFimRealizado.Operador;
			Atualizado = true;
		}

		public int CodigoFCV { get; set; }
		public DateTime DataFimRealizado { get; set; }
		public int TipoFimRealizado { get; set; }
		public bool Atualizado { get; set; }
	}
}
