/*
 * Extends the alarm treatment command for a convoy, adding the affected vehicle codes and the
 * total convoy time; the list reference is stored as given, so later changes to it show here.
 */
using System.Collections.Generic;
namespace Dominio.Operacao.Especificacao.Comandos {
	public class TratarAlarmesComboioComando : TratarAlarmeComando {

		public TratarAlarmesComboioComando(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, List<int> codigosVeiculos, int codigoUsuario, double tempoTotalComboio) : base(codigoAlarme, status, codigoJustificativa, observacao, codigoFCV, codigoUsuario) {
			CodigosVeiculos = codigosVeiculos;
			TempoTotalComboio = tempoTotalComboio;
		}

		public List<int> CodigosVeiculos { get; set; }

		public double TempoTotalComboio { get; set; }
	}
}
