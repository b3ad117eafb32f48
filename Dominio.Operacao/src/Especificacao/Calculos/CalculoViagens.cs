/*
 * Derives planned and realized trip counts from an FCV's ordered terminal rows. It counts legs
 * whose ends are not cancelled, and realized legs with both times recorded; empty input or any
 * exception yields null.
 */
using System;
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
namespace Dominio.Operacao.Especificacao.Calculos {
	public static class CalculoViagens {
		public static ViagensFCV AtualizarViagensPrevRealizadas(List<LinhaTerminal> LinhasTerminais, float? viagens) {
			if (LinhasTerminais == null || LinhasTerminais.Count == 0)
				return null;
			try {
				int totalTerminaisSaidopernaAnulada = 0;
				int totalTerminaisRealizadoPernaAnulada = 0;
				//1- Trata as Viagens realizadas.
				for (int i = 0; i <= LinhasTerminais.Count - 2; i++) {
					if (!LinhasTerminais[i].SaidaAnulada.ToBool() && !LinhasTerminais[i + 1].ChegadaAnulada.ToBool()) {
						totalTerminaisSaidopernaAnulada++;

						if (LinhasTerminais[i].SaidaRealizada != null && LinhasTerminais[i + 1].ChegadaRealizada != null)
							totalTerminaisRealizadoPernaAnulada++;
					}
				}

				//Obtendo o número de perna do planejamento;
				int pernaPlanejada = 0;
				float viagensPrevistas = 0f;
				if (totalTerminaisSaidopernaAnulada > 0) {
					// Integer division, never below 1: 5 terminals with 2 valid legs gives 4/2 =
					// 2.
					pernaPlanejada = (LinhasTerminais.Count - 1) / totalTerminaisSaidopernaAnulada;
					viagensPrevistas = viagens.GetValueOrDefault() / pernaPlanejada;
				}

				float viagemUnitaria = 0f;
				float viagensRealizadas = 0f;
				if (totalTerminaisSaidopernaAnulada > 0) {
					viagemUnitaria = viagensPrevistas / totalTerminaisSaidopernaAnulada;
					// Continuing, viagens 4 gives 4/2 = 2 previstas and 1 per leg, so 1 realized
					// leg yields 1.
					viagensRealizadas = totalTerminaisRealizadoPernaAnulada * viagemUnitaria;
				}

				return new ViagensFCV() { ViagensPrevistas = viagensPrevistas, ViagensRealizadas = viagensRealizadas };
			}
			catch (Exception ex) {
				Logger.Error(ex);
				return null;
			}
		}
	}
}
