/*
 * Reads two settings from AppSettings and builds the short text shown beside a vehicle alarm.
 * ProcessaInformacaoAdicional picks that text from the alarm's RegraOrigem. For arrival and
 * departure rules, it passes the terminal's planned and actual times to
 * ProcessaFormatoPadraoDiffHoras, which writes both times and the gap between them. All members
 * are static and keep no state.
 */
using Dominio.Motoristas.Enumeradores;
using System;
using System.Configuration;
using System.Globalization;
using Contexto.Motoristas.Entidades;

namespace Dominio.Motoristas.Configuracoes
{
    public class MotoristaConfiguracoes
    {
        /// <summary>
        /// Returns null when DataMinimaReincidenciaAlarmes is absent, empty or whitespace.
        /// Otherwise it parses the value, and DateTime.Parse throws if the text is not a date.
        /// </summary>
        public static DateTime? GetDataReincidenciaAlarmes()
        {
            var stringData = ConfigurationManager.AppSettings["DataMinimaReincidenciaAlarmes"];

            if (!string.IsNullOrWhiteSpace(stringData))
            {
                // Parsing with pt-BR fixes the day-before-month order whatever the server's
                // current culture is.
                var culturePtBr = CultureInfo.GetCultureInfo("pt-BR");
                return DateTime.Parse(stringData, culturePtBr);
            }

            return null;
        }

        /// <summary>
        /// Returns the SinoticoMotoristasTipoTelemetria setting as an integer. When the setting is
        /// missing or blank, it returns TipoTelemetria.Motorista's underlying value 2, which
        /// GetHashCode on an enum yields.
        /// </summary>
        public static Int32 GetTipoTelemetria()
        {
            var tipoVeiculoString = ConfigurationManager.AppSettings["SinoticoMotoristasTipoTelemetria"];

            if (!string.IsNullOrWhiteSpace(tipoVeiculoString))
            {
                var tipoVeiculo = TipoTelemetria.Motorista.GetHashCode();
                int.TryParse(tipoVeiculoString, out tipoVeiculo);

                return tipoVeiculo;
            }

            return TipoTelemetria.Motorista.GetHashCode();
        }

        /// <summary>
        /// Builds the extra text for an alarm from its TerminalOcorrencia. The result is an empty
        /// string when the terminal is null, when a timing rule's actual time is unset, and for
        /// every rule without its own text.
        /// </summary>
        public static string ProcessaInformacaoAdicional(VeiculoAlarme alarme, Veiculo veiculo = null)
        {
            var terminal = alarme.TerminalOcorrencia;
            string informacaoAdicional = string.Empty;

            if (terminal != null)
            {
                switch (alarme.RegraOrigem)
                {
                    case (int) TiposAlarme.ChegadaAdiantada:
                    case (int) TiposAlarme.ChegadaAtrasada:
                        if (terminal.ChegadaRealizada.HasValue)
                            informacaoAdicional = ProcessaFormatoPadraoDiffHoras(terminal.ChegadaPrevista, terminal.ChegadaRealizada, true);
                        break;
                    case (int) TiposAlarme.SaidaAdiantada:
                    case (int) TiposAlarme.SaidaAtrasada:
                        if (terminal.SaidaRealizada.HasValue)
                            informacaoAdicional = ProcessaFormatoPadraoDiffHoras(terminal.SaidaPrevista, terminal.SaidaRealizada, true);
                        break;
                    case (int) TiposAlarme.QuebraSequencia:
                        break;
                    case (int) TiposAlarme.QuebraItinerario:
                        break;
                    case (int) TiposAlarme.FormacaoComboio:
                        // veiculo is dereferenced here, so a caller reaching FormacaoComboio must
                        // pass the participating vehicle instead of the null default.
                        informacaoAdicional = $"Participante: {veiculo.Identificador}";
                        break;
                    default:
                        informacaoAdicional = String.Empty;
                        break;
                }
            }

            return informacaoAdicional;
        }

        /// <summary>
        /// Writes planned and actual times as HH:mm:ss, after a title when addTitle is true. It
        /// then appends the gap, with AT when the actual time is later and AD when it is earlier or
        /// equal. Both callers pass horaFinal only after checking HasValue.
        /// </summary>
        private static string ProcessaFormatoPadraoDiffHoras(DateTime horaInicial, DateTime? horaFinal, bool addTitle)
        {
            string informacaoAdicional = string.Empty;

            informacaoAdicional += addTitle ? "Prevista / realizada: " : string.Empty;
            informacaoAdicional += string.Format("{0:HH:mm:ss} ", horaInicial);
            informacaoAdicional += " / ";
            informacaoAdicional += string.Format("{0:HH:mm:ss} ", horaFinal.Value);

            if (horaFinal.HasValue)
            {
                string sufixoDiferenca;
                TimeSpan difference;

                if ((horaFinal > horaInicial))
                {
                    difference = horaFinal.Value - horaInicial;
                    sufixoDiferenca = " AT";
                }
                else
                {
                    difference = horaInicial - horaFinal.Value;
                    sufixoDiferenca = " AD";
                }

                // Example: planned 08:00:00 and actual 08:02:30 give 2 minutes 30 seconds with AT.
                // Planned 08:00:00 against actual 07:59:45 has zero minutes, so it takes the
                // seconds-only branch: 15 seconds with AD. Equal times append nothing.
                if (difference.Minutes > 0)
                    informacaoAdicional += string.Format("${0}min {1}s", difference.Minutes, difference.Seconds) + sufixoDiferenca;
                else if (difference.Seconds > 0)
                    informacaoAdicional += string.Format("${0}s", difference.Seconds) + sufixoDiferenca;
            }

            return informacaoAdicional;
        }
    }
}
