/*
 * Carries an FCV code and a flag telling whether to include it in BI.
 */
namespace Dominio.Operacao.Especificacao.Comandos {
	public class IncluirBIComando {
		public IncluirBIComando(int codigoFCV, bool incluir) {
			this.CodigoFcv = codigoFCV;
			this.IncluirBI = incluir;
		}

		public int CodigoFcv { get; set; }

		public bool IncluirBI { get; set; }
	}
}
