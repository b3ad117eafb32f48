/*
 * Records a terminal's cancelled, suppressed and planning-break flags with its realized times,
 * dropping a realized time whenever its side is flagged.
 */
using System;
using InfraEstrutura;
namespace Dominio.Operacao.Especificacao.Comandos {
	public class TerminalQuebraPlanejamentoComando {

		/// <summary>
		/// Null times stay null regardless of the flags.
		/// </summary>
		public TerminalQuebraPlanejamentoComando(int codigo, DateTime? horaRealizadaChegada, DateTime? horaRealizadaSaida, string chegadaAnulada, string saidaAnulada, string chegadaSuprimida, string saidaSuprimida, string chegadaQuebraPlanejamento, string saidaQuebraPlanejamento, int codigoLinhasTabelas, string relatorioKmPlanejada, int? codigoOperacao) {
			this.Codigo = codigo;
			this.ChegadaAnulada = chegadaAnulada;
			this.SaidaAnulada = saidaAnulada;
			this.ChegadaSuprimida = chegadaSuprimida;
			this.SaidaSuprimida = saidaSuprimida;
			this.ChegadaQuebraPlanejamento = chegadaQuebraPlanejamento;
			this.SaidaQuebraPlanejamento = saidaQuebraPlanejamento;
			this.CodigoLinhasTabelas = codigoLinhasTabelas;
			this.RelatorioKmPlanejada = relatorioKmPlanejada;
			this.CodigoOperacao = codigoOperacao;
			// The arrival time survives only when none of chegadaAnulada, chegadaSuprimida or
			// chegadaQuebraPlanejamento reads true via ToBool; one true flag forces null even if a
			// time was passed.
			this.HoraRealizadaChegada = !(chegadaAnulada.ToBool() || chegadaSuprimida.ToBool() || chegadaQuebraPlanejamento.ToBool()) ? horaRealizadaChegada : null;
			// Reads the SaidaAnulada property, not the parameter, so it relies on the assignment
			// above having run first; the departure time follows the same rule.
			this.HoraRealizadaSaida = !(SaidaAnulada.ToBool() || saidaSuprimida.ToBool() || saidaQuebraPlanejamento.ToBool()) ? horaRealizadaSaida : null;
		}

		public int Codigo { get; set; }

		public DateTime? HoraRealizadaChegada { get; set; }

		public DateTime? HoraRealizadaSaida { get; set; }

		public string ChegadaAnulada { get; set; }

		public string SaidaAnulada { get; set; }

		public string ChegadaSuprimida { get; set; }

		public string SaidaSuprimida { get; set; }

		public string ChegadaQuebraPlanejamento { get; set; }

		public string SaidaQuebraPlanejamento { get; set; }

		public int CodigoLinhasTabelas { get; set; }

		public string RelatorioKmPlanejada { get; set; }

		public int? CodigoOperacao { get; set; }
	}
}
