/*
 * Marks one terminal of a line table as early or late on arrival or departure, setting only the
 * flag for the given alarm type.
 */
using Dominio.Comum.Enumeradores;
namespace Dominio.Operacao.Especificacao.Comandos {
	public class TerminalAdiantadoOuAtrasadoComando {
		public int CodigoTerminal { get; set; }
		public int CodigoLinhaTabela { get; set; }
		public string ChegadaAtrasada { get; set; }
		public string ChegadaAdiantada { get; set; }
		public string SaidaAtrasada { get; set; }

		public string SaidaAdiantada { get; set; }

		public TerminalAdiantadoOuAtrasadoComando(int codigoTerminal, int codigoLinhaTabela, TiposAlarme tipoAlarme, bool invalido) {
			this.CodigoTerminal = codigoTerminal;
			this.CodigoLinhaTabela = codigoLinhaTabela;

			// Exactly one flag gets "F" when invalido or "T" otherwise; the other three stay null,
			// and other alarm types leave all four null.
			if (tipoAlarme.Equals(TiposAlarme.ChegadaAdiantada)) {
				this.ChegadaAdiantada = invalido ? "F" : "T";
			} else if (tipoAlarme.Equals(TiposAlarme.ChegadaAtrasada)) {
				this.ChegadaAtrasada = invalido ? "F" : "T";
			} else if (tipoAlarme.Equals(TiposAlarme.SaidaAdiantada)) {
				this.SaidaAdiantada = invalido ? "F" : "T";
			} else if (tipoAlarme.Equals(TiposAlarme.SaidaAtrasada)) {
				this.SaidaAtrasada = invalido ? "F" : "T";
			}
		}
	}
}
