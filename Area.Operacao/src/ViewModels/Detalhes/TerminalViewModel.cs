/*
 * Presents one terminal stop, copied from a LinhaTerminal entity, and derives display text from
 * its planned and realized times. SituacaoChegada and SituacaoSaida pass the realized and planned
 * times to HelperDetalhes.DiffDuasDatas. Chegada and Saida feed those results and a highlight
 * class into a resource format string and return the text as HtmlString. TempoPermanecia formats
 * the time between realized arrival and departure. Navigation entities are marked JsonIgnore, so
 * serializing the model leaves them out.
 */
using Area.Operacao.Helpers.Detalhes;
using InfraEstrutura;
using Contexto.Operacao.Entidades;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;
using Recursos = Area.Operacao.App_GlobalResources.Detalhes;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class TerminalViewModel
    {
        public TerminalViewModel()
        {

        }

        /// <summary>
        /// Copies fields one by one. Motorista, Cobrador and Garagem are not set here and stay null
        /// until a caller assigns them.
        /// </summary>
        public TerminalViewModel(LinhaTerminal lt)
        {

            Codigo = lt.Codigo;
            ChegadaPrevista = lt.ChegadaPrevista;
            ChegadaRealizada = lt.ChegadaRealizada;
            SaidaPrevista = lt.SaidaPrevista;
            SaidaRealizada = lt.SaidaRealizada;
            ExcluidoOperador = lt.ExcluidoOperador;
            DescricaoTerminal = lt.DescricaoTerminal;
            TerminalVigente = lt.TerminalVigente;
            IdentificadorTerminal = lt.IdentificadorTerminal;
            IdentificadorProximoTerminal = lt.IdentificadorProximoTerminal;
            CodigoGrupoEntidade = lt.CodigoGrupoEntidade;
            IdentificadorItinerario = lt.IdentificadorItinerario;
            ChegadaAtrasada = lt.ChegadaAtrasada;
            ChegadaAdiantada = lt.ChegadaAdiantada;
            SaidaAtrasada = lt.SaidaAtrasada;
            SaidaAdiantada = lt.SaidaAdiantada;
            ChegadaAnulada = lt.ChegadaAnulada;
            SaidaAnulada = lt.SaidaAnulada;
            CodigoLinhaTabelaOrigem = lt.CodigoLinhaTabelaOrigem;
            ChegadaVeiculo = lt.ChegadaVeiculo;
            SaidaVeiculo = lt.SaidaVeiculo;
            ChegadaReprocesso = lt.ChegadaReprocesso;
            SaidaReprocesso = lt.SaidaReprocesso;
            ChegadaSuprimida = lt.ChegadaSuprimida;
            SaidaSuprimida = lt.SaidaSuprimida;
            ChegadaQuebraPlanejamento = lt.ChegadaQuebraPlanejamento;
            SaidaQuebraPlanejamento = lt.SaidaQuebraPlanejamento;
            ChegadaAtrasoOperacao = lt.ChegadaAtrasoOperacao;
            SaidaAtrasoOperacao = lt.SaidaAtrasoOperacao;
            CodigoLinhasTabelas = lt.CodigoLinhasTabelas;
            LinhasTabelas = lt.LinhasTabelas;
            LinhaTabelaOrigem = lt.LinhaTabelaOrigem;
            LinhasTerminaisFormas = lt.LinhasTerminaisFormas;
            VeiculosAlarmes = lt.VeiculosAlarmes;
            CodigoLinha = lt.CodigoLinha;
            Linha = lt.Linha;
            // A missing operation gives an empty description instead of a null reference.
            DescricaoOperacao = lt.Operacao != null ? lt.Operacao.Descricao : string.Empty;
            IdentificadorLinha = lt.IdentificadorLinha;
            DescricaoLinha = lt.DescricaoLinha;
            DistanciaEnlace = lt.Distancia;
            RelatorioKmPlanejada = lt.RelatorioKmPlanejada;
            CodigoOperacao = lt.CodigoOperacao;

        }
        public string SituacaoChegada
        {
            get
            {
                // There is a situation only once the arrival is realized. Otherwise the text is
                // empty, which also leaves the situation slot in Chegada blank.
                if (this.ChegadaRealizada != null)
                    return HelperDetalhes.DiffDuasDatas(ChegadaRealizada.Value, this.ChegadaPrevista);
                else return string.Empty; ;
            }
        }

        public string SituacaoSaida
        {
            get
            {
                if (this.SaidaRealizada != null)
                    return HelperDetalhes.DiffDuasDatas(SaidaRealizada.Value, this.SaidaPrevista);
                else return string.Empty;
            }
        }

        /// <summary>
        /// Formats arrival text with planned time as {0}, realized time as {1}, situation as {2}
        /// and CSS classes as {3}.
        /// </summary>
        public HtmlString Chegada
        {
            get
            {
                string negrito = string.Empty;

                // An early or late arrival gets the bold red classes. On-time arrivals, and ones
                // with no flag, get none.
                if (this.ChegadaAdiantada.ToBool() || this.ChegadaAtrasada.ToBool())
                    negrito = "negrito vermelho";

                string return_val = String.Format(Recursos.LabelInfoAdicionalChegadaFormat, this.ChegadaPrevista, this.ChegadaRealizada, this.SituacaoChegada, negrito);

                // When the trimmed text ends with a slash, Replace removes every slash in the
                // string, not just the trailing one.
                if (return_val.Trim().EndsWith("/"))
                    return_val = return_val.Replace("/", "");

                // Wrapping the text as HtmlString makes Razor write it without HTML encoding.
                return new HtmlString(return_val);
            }
        }

        public HtmlString Saida
        {
            get
            {
                string negrito = string.Empty;

                if (this.SaidaAdiantada.ToBool() || this.SaidaAtrasada.ToBool())
                    negrito = "negrito vermelho";

                // Departure uses the same resource, LabelInfoAdicionalChegadaFormat, filled with
                // the departure values and SituacaoSaida.
                string return_val = String.Format(Recursos.LabelInfoAdicionalChegadaFormat, this.SaidaPrevista, this.SaidaRealizada, this.SituacaoSaida, negrito);

                if (return_val.Trim().EndsWith("/"))
                    return_val = return_val.Replace("/", "");

                return new HtmlString(return_val);
            }
        }

        /// <summary>
        /// Empty unless both arrival and departure are realized. For example, 10:00:00 to 11:05:07
        /// gives "7s", then "5m7s", then "1h5m7s". A zero-minute stay of 1h00m07s gives "1h7s", and
        /// 45 seconds gives "45s". Only the Hours, Minutes and Seconds parts are used, so whole
        /// days are dropped: a 25-hour stay reads as 1h. A departure before arrival gives a
        /// negative span, whose negative parts fail the &gt; 0 checks, so only negative seconds
        /// remain.
        /// </summary>
        public string TempoPermanecia
        {
            get
            {
                string retorno = string.Empty;
                if (ChegadaRealizada != null && SaidaRealizada != null)
                {
                    TimeSpan permanencia = SaidaRealizada.Value - ChegadaRealizada.Value;

                    retorno += permanencia.Seconds + "s";
                    if (permanencia.Minutes > 0) retorno = permanencia.Minutes + "m" + retorno;
                    if (permanencia.Hours > 0) retorno = permanencia.Hours + "h" + retorno;
                }
                return retorno;
            }
        }

        #region Propriedades

        public int Codigo { get; set; }

        public DateTime ChegadaPrevista { get; set; }

        public DateTime? ChegadaRealizada { get; set; }

        public DateTime SaidaPrevista { get; set; }

        public DateTime? SaidaRealizada { get; set; }

        public string ExcluidoOperador { get; set; }

        public string DescricaoTerminal { get; set; }

        public string TerminalVigente { get; set; }

        public string IdentificadorTerminal { get; set; }

        public string IdentificadorProximoTerminal { get; set; }

        public int CodigoGrupoEntidade { get; set; }

        public string IdentificadorItinerario { get; set; }

        public string ChegadaAtrasada { get; set; }

        public string ChegadaAdiantada { get; set; }

        public string SaidaAtrasada { get; set; }

        public string SaidaAdiantada { get; set; }

        public string ChegadaAnulada { get; set; }

        public string SaidaAnulada { get; set; }

        public int? CodigoLinhaTabelaOrigem { get; set; }

        public string ChegadaVeiculo { get; set; }

        public string SaidaVeiculo { get; set; }

        public string ChegadaReprocesso { get; set; }

        public string SaidaReprocesso { get; set; }

        public string ChegadaSuprimida { get; set; }

        public string SaidaSuprimida { get; set; }

        public string ChegadaQuebraPlanejamento { get; set; }

        public string SaidaQuebraPlanejamento { get; set; }

        public string ChegadaAtrasoOperacao { get; set; }

        public string SaidaAtrasoOperacao { get; set; }

        [JsonIgnore]
        public LinhaTabela LinhasTabelas { get; set; }

        [JsonIgnore]
        public LinhaTabela LinhaTabelaOrigem { get; set; }

        [JsonIgnore]
        public ICollection<LinhaTerminalForma> LinhasTerminaisFormas { get; set; }

        [JsonIgnore]
        public virtual ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }

        public int CodigoLinhasTabelas { get; set; }

        public LinhaMotorista Motorista { get; set; }
        public LinhaCobrador Cobrador { get; set; }

        public string DescricaoOperacao { get; set; }
        public int? CodigoOperacao { get; set; }

        public int? CodigoLinha { get; set; }
        public string IdentificadorLinha { get; set; }
        [JsonIgnore]
        public Linha Linha { get; set; }
        public string DescricaoLinha { get; set; }
        public int? DistanciaEnlace { get; set; }

        public string Garagem { get; set; }

        public string RelatorioKmPlanejada { get; set; }

        #endregion
    }

}
