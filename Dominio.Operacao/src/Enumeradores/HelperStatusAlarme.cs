/*
 * Matches one-letter alarm status codes against StatusAlarme values.
 */
namespace Dominio.Operacao.Enumeradores {
	public class HelperStatusAlarme {
		/// <summary>
		/// True only for the pairs I-Invalido, F-Finalizado, A-Abonado and P-Pendente; matching is
		/// case-sensitive, and a null status throws on Equals.
		/// </summary>
		public static bool Comparar(string status, StatusAlarme statusEnum) {
			if (status.Equals("I") && StatusAlarme.Invalido == statusEnum) {
				return true;
			}
			else if (status.Equals("F") && StatusAlarme.Finalizado == statusEnum) {
				return true;
			}
			else if (status.Equals("A") && StatusAlarme.Abonado == statusEnum) {
				return true;
			}
			else if (status.Equals("P") && StatusAlarme.Pendente == statusEnum) {
				return true;
			}
			else {

				return false;
			}
		}
	}
}
