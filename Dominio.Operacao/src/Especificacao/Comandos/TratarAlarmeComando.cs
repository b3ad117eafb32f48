/*
 * Carries one alarm's treatment request: status, optional justification, note, FCV and user; the
 * edit and convoy commands extend it.
 */
namespace Dominio.Operacao.Especificacao.Comandos {

	public class TratarAlarmeComando {

		/// <summary>
		/// Renames arguments: codigoAlarme becomes Codigo, codigoJustificativa becomes
		/// CodigoJustificativaTabVertical, and codigoFCV becomes CodigoLinha.
		/// </summary>
		public TratarAlarmeComando(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, int codigoUsuario) {
			Codigo = codigoAlarme;
			CodigoJustificativaTabVertical = codigoJustificativa;
			Status = status;
			Observacao = observacao;
			CodigoLinha = codigoFCV;
			CodigoUsuario = codigoUsuario;
		}

		public int Codigo { get; set; }

		public int? CodigoJustificativaTabVertical { get; set; }

		public string Observacao { get; set; }

		public int CodigoLinha { get; set; }

		public string Status { get; set; }

		public int CodigoUsuario { get; set; }
	}
}
