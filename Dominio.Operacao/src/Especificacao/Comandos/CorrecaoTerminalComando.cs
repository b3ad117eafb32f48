/*
 * Carries the terminal, vehicle-alarm and line-table codes that identify a terminal correction,
 * copied unchanged from the constructor arguments.
 */
namespace Dominio.Operacao.Especificacao.Comandos {
	public class CorrecaoTerminalComando {
		public CorrecaoTerminalComando(int codigoTerminal, int codigoVeiculoAlarme, int codigoLinhasTabelas) {
			CodigoTerminal = codigoTerminal;
			CodigoVeiculoAlarme = codigoVeiculoAlarme;
			CodigoLinhasTabelas = codigoLinhasTabelas;
		}

		public int CodigoTerminal { get; set; }

		public int CodigoVeiculoAlarme { get; set; }
		public int CodigoLinhasTabelas { get; set; }
	}
}
