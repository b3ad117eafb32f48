/*
 * Carries an FCV code and its circular-shape list as a single string for saving the reference
 * shape.
 */
namespace Dominio.Operacao.Especificacao.Comandos {
	public class SalvarFormaReferenciaComando {
		public SalvarFormaReferenciaComando(int codigoFcv, string listaFormaCircular) {
			this.CodigoFCV = codigoFcv;
			this.ListaFormaCircular = listaFormaCircular;
		}

		public int CodigoFCV { get; set; }
		public string ListaFormaCircular { get; set; }
	}
}
