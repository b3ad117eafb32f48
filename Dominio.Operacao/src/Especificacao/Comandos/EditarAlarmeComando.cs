/*
 * Editing variant of TratarAlarmeComando with constant flags: both processed flags always return
 * "F" and the historical alarm's reversal flag always returns "T".
 */
namespace Dominio.Operacao.Especificacao.Comandos {
	public class EditarAlarmeComando : TratarAlarmeComando {
		public string AlarmeHistoricoProcessado {
			get {
				return "F";
			}
		}

		public string AlarmeNovoProcessado {
			get {
				return "F";
			}
		}

		public string AlarmeHistoricoEstornado {
			get {
				return "T";
			}
		}

		public EditarAlarmeComando(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, int codigoUsuario) : base(codigoAlarme, status, codigoJustificativa, observacao, codigoFCV, codigoUsuario) { }
	}
}
