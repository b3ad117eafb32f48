/*
 * Identifies a terminal correction to undo; the constructor stores codigoAlarme as
 * CodigoVeiculoAlarme and codigoFcv as CodigoLinhaTabela.
 */
namespace Dominio.Operacao.Especificacao.Comandos {
	public class ReverterCorrecaoTerminalComando {
		public ReverterCorrecaoTerminalComando(int codigoAlarme, int codigoFcv, int codigoTerminal) {
			CodigoVeiculoAlarme = codigoAlarme;
			CodigoLinhaTabela = codigoFcv;
			CodigoTerminal = codigoTerminal;
		}

		public int CodigoLinhaTabela { get; set; }
		public int CodigoVeiculoAlarme { get; set; }
		public int CodigoTerminal { get; set; }
	}
}
