/*
 * Convoy edit command that passes all arguments, vehicle codes and total convoy time included, to
 * TratarAlarmesComboioComando and adds constant flags: "F" for both processed flags, "T" for the
 * edited alarm's reversal.
 */
using System.Collections.Generic;
namespace Dominio.Operacao.Especificacao.Comandos {
	public class EditarAlarmeComboioComando : TratarAlarmesComboioComando {
		public string ProcessadoAlarmeEditado {
			get {
				return "F";
			}
		}

		public string ProcessadoAlarmeNovo {
			get {
				return "F";
			}
		}

		public string EstornadoAlarmeEditado {
			get {
				return "T";
			}
		}

		public EditarAlarmeComboioComando(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, List<int> codigosVeiculos, int codigoUsuario, double tempoTotalComboio) : base(codigoAlarme, status, codigoJustificativa, observacao, codigoFCV, codigosVeiculos, codigoUsuario, tempoTotalComboio) { }
	}
}
