/*
 * Carries the FCV code and the approval value, as a string, for approving an FCV.
 */
namespace Dominio.Operacao.Especificacao.Comandos {
	public class AprovarFCVComando {

		public AprovarFCVComando(int codigo, string aprovar) {
			Codigo = codigo;
			Aprovar = aprovar;
		}

		public int Codigo { get; set; }
		public string Aprovar { get; set; }
	}
}
