/*
 * Wraps an alarm entity for the alarm screens, exposing read-only properties that either pass
 * through entity fields or derive display text from them. Arrival alarm types read the terminal's
 * expected and realized arrival times, and departure types read departure times. Both the
 * "expected / realized" text and the situation text computed by HelperDetalhes use them. Line
 * codes come either from the alarm's first information entry or from its own nullable line code,
 * with 0 when missing. The Cortex properties combine app settings with a two-minute window ending
 * at the alarm time.
 */
using Contexto.Operacao.Entidades;
using Dominio.Comum.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class AlarmeViewModel
    {
        // Não alterar o nome da variável, utilizada na view de Alarmes
        private AlarmeComum _alarme;

        /// <summary>
        /// Keeps the entity out of Newtonsoft JSON output, so only the flattened properties below
        /// are serialized.
        /// </summary>
        [JsonIgnore]
        public AlarmeComum Model { get { return _alarme; } }

        /// <summary>
        /// The visualize button flag defaults to false when no flag is given.
        /// </summary>
        public AlarmeViewModel(AlarmeComum alarme) : this(alarme, false) { }


        public AlarmeViewModel(AlarmeComum alarme, bool mostrarVisualizar)
        {
            _alarme = alarme;

            MostrarBotaoVisualizar = mostrarVisualizar;
        }

        public string DescricaoTerminalOcorrencia
        {
            get
            {
                TiposAlarme origem;
                // The rule code is turned into text and parsed back as a TiposAlarme; if parsing
                // fails, origem keeps the enum's default value.
                Enum.TryParse<TiposAlarme>(Model.RegraOrigem.Value.ToString(), out origem);

                // The terminal description is shown only when a terminal is loaded, its record
                // code is positive and the helper allows it for this alarm origin; a null record
                // code counts as 0 and so hides it.
                if (Model.TerminalOcorrencia != null && Model.CodigoRegistroTerminalOcorrenc.GetValueOrDefault() > 0 && Area.Operacao.Helpers.Detalhes.HelperDetalhes.ExibirTerminalOcorrencia(origem))
                    return Model.TerminalOcorrencia.DescricaoTerminal;

                return string.Empty;
            }
        }
        /// <summary>
        /// Retorna a chegada prevista em uma string formatada com o valor da saída realizada
        /// </summary>
        /// <returns>hh:mm/hh:mm</returns>
        public string GetDataPrevistaRealizada()
        {
            TiposAlarme? _chegadaOuSaida;

            _chegadaOuSaida = _alarme.TipoAlarme;
            if (_chegadaOuSaida.HasValue)
            {
                // Only the four arrival and departure alarm types yield text; any other type falls
                // through to the empty string at the end.
                switch (_chegadaOuSaida.GetValueOrDefault())
                {
                    case TiposAlarme.AtrasoChegada:
                    case TiposAlarme.AdiantamentoChegada:
                        // Without a realized arrival there is nothing to pair, so the text is
                        // empty rather than showing the expected time alone.
                        if (Model.TerminalOcorrencia == null || !Model.TerminalOcorrencia.ChegadaRealizada.HasValue) return string.Empty;
                        // Times use the current culture's short time format, e.g. expected 08:10
                        // and realized 08:25 give "08:10 / 08:25" in a 24-hour culture.
                        return Model.TerminalOcorrencia.ChegadaPrevista.ToShortTimeString() + " / " + Model.TerminalOcorrencia.ChegadaRealizada.Value.ToShortTimeString();
                    case TiposAlarme.AtrasoSaida:
                    case TiposAlarme.AdiantamentoSaida:
                        if (Model.TerminalOcorrencia == null || !Model.TerminalOcorrencia.SaidaRealizada.HasValue) return string.Empty;
                        return Model.TerminalOcorrencia.SaidaPrevista.ToShortTimeString() + " / " + Model.TerminalOcorrencia.SaidaRealizada.Value.ToShortTimeString();
                }
            }
            return string.Empty;
        }

        public string Situacao
        {
            get { return this.GetSituacao(); }
        }
        /// <summary>
        /// Retorna a situação (campo que substituiu o campo IndicadorAlarmeAdiantadoAtrasado).
        /// Usado na tela de alarme para mostrar se está atrasado ou adiantado e quantos minutos.
        /// </summary>
        /// <returns></returns>
        public string GetSituacao()
        {
            TiposAlarme? _chegadaOuSaida;

            _chegadaOuSaida = _alarme.TipoAlarme;
            if (_chegadaOuSaida.HasValue)
            {
                switch (_chegadaOuSaida.GetValueOrDefault())
                {
                    case TiposAlarme.AtrasoChegada:
                    case TiposAlarme.AdiantamentoChegada:
                        // Unlike GetDataPrevistaRealizada, the realized time is passed as is,
                        // possibly without a value, and the helper decides the resulting text.
                        if (_alarme != null && _alarme.TerminalOcorrencia != null) return Area.Operacao.Helpers.Detalhes.HelperDetalhes.processaFormatoPadraoDiffHoras(_alarme.TerminalOcorrencia.ChegadaPrevista, _alarme.TerminalOcorrencia.ChegadaRealizada, "", ""); else return string.Empty;
                    case TiposAlarme.AtrasoSaida:
                    case TiposAlarme.AdiantamentoSaida:
                         if (_alarme != null && _alarme.TerminalOcorrencia != null) return Area.Operacao.Helpers.Detalhes.HelperDetalhes.processaFormatoPadraoDiffHoras(_alarme.TerminalOcorrencia.SaidaPrevista, _alarme.TerminalOcorrencia.SaidaRealizada, "", ""); else return string.Empty;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Mostra o botão visualizar
        /// Veio da página Home
        /// </summary>
        public bool MostrarBotaoVisualizar { get; set; }

        /// <summary>
        /// Retorna o código da linha de origem
        /// Gambi é pra fazer o filtro na visualização de Alarmes do FCV
        /// </summary>
        public int CodigoLinha
        {
            get
            {
                int linha;

                try
                {
                    // Entries are ordered by Codigo and the first one's Informacao is converted,
                    // e.g. entries with Codigo 3 holding "12" and Codigo 1 holding "45" give 45.
                    linha = Convert.ToInt32(_alarme.InformacoesAlarmes.OrderBy(a => a.Codigo).First().Informacao);
                }
                catch
                {
                    // An empty list, a null collection or text that is not an integer ends here,
                    // so the line code falls back to 0.
                    linha = 0;
                }

                return linha;
            }
        }

        /// <summary>
        /// Retorna o código da linha
        /// Filtro por linha da tela de alarme
        /// </summary>
        public int CodigoLinhaGrupoAlarmes
        {
            // A null line code on the alarm is reported as 0.
            get { return _alarme.CodigoLinha.HasValue ? _alarme.CodigoLinha.Value : 0; }
        }

        public int Codigo
        {
            get { return Model.Codigo; }
        }

        public int? CodigoRegistroTerminalOcorrenc
        {
            get { return Model.CodigoRegistroTerminalOcorrenc; }
        }

        public string Descricao
        {
            // Convert.ToInt32 on a null RegraOrigem returns 0, so the helper then receives the
            // enum value 0.
            get { return Area.Operacao.Helpers.Detalhes.HelperDetalhes.NomeTipoAlarme((TiposAlarme)Convert.ToInt32(Model.RegraOrigem)); }
        }

        /// <summary>
        /// Retorna a descrição do terminal de origem
        /// </summary>
        public string TerminalOcorrencia
        {
            get
            {
                if (Model != null && Model.TerminalOcorrencia != null)
                    return Model.TerminalOcorrencia.DescricaoTerminal;
                else
                    return string.Empty;
            }
        }

        public DateTime? DataHoraAlarme
        {
            get { return Model.DataHoraAlarme; }
        }

        public string Enlace
        {
            get { return Model.Enlace; }
        }

        public string DescricaoMotorista
        {
            get { return Model.DescricaoMotorista; }
        }

        public string IdentificadorMotorista
        {
            // A non-blank identifier gets a " - " suffix, e.g. "123" becomes "123 - ", ready to
            // precede the driver's description; a blank one gives empty text.
            get { return !string.IsNullOrWhiteSpace(Model.IdentificadorMotorista) ? string.Format("{0} - ", Model.IdentificadorMotorista) : string.Empty; }
        }

        public string InformacaoAdicional
        {
            get { return Model.InformacaoAdicional; }
        }

        public string DataHora
        {
            get { return Model.DataHora; }
        }

        public string Status
        {
            get { return Model.Status; }
        }
        
        public int? RegraOrigem
        {
            get { return Model.RegraOrigem; }
        }

        public bool HabilitaCortex
        {
            get
            {
                // The setting is read again on every access, not cached.
                string habilita = ConfigurationManager.AppSettings["HabilitaCortex"];
                try
                {
                    // Boolean.Parse accepts only "true" or "false" in any letter case; a missing
                    // setting or any other text throws and is turned into false.
                    return Boolean.Parse(habilita);
                }
                catch { return false; }
            }
        }

        public string UrlCortex
        {
            get
            {
                return ConfigurationManager.AppSettings["UrlCortex"];
            }
        }

        public string DataCortexInicio
        {
            get
            {
                if (DataHoraAlarme.HasValue)
                {
                    // The window starts two minutes before the alarm; an alarm at 14:30:05 gives a
                    // value ending in 142805, while DataCortexFim ends in 143005.
                    return DataHoraAlarme.Value.AddMinutes(-2).ToString("yyyyMMddHHmmss");
                }
                else
                    return "";
            }
        }

        public string DataCortexFim
        {
            get
            {
                if (DataHoraAlarme.HasValue)
                {
                    // The window ends exactly at the alarm time; without an alarm time both ends
                    // are empty strings.
                    return DataHoraAlarme.Value.ToString("yyyyMMddHHmmss");
                }
                else
                    return "";
            }
        }
    }
}
