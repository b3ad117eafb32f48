/*
 * Holds one row of the sector monitoring grid as settable raw fields plus read-only properties
 * derived from them. Each derived property is recomputed on every read, so the rounded
 * percentages, formatted dates, sortable yyyyMMddHHmmss strings, the Trena label and the id key
 * always follow the current raw values, and no setting order is needed. Each displayed date column
 * is paired through AttrIdColumnGrid with a sortable string twin. Formatter attributes render the
 * percentages as progress bars and the contestation status as an icon. The static epoch is the
 * only shared state, and it is read-only.
 */
using Aplicacao.Geral.Componente.Estrutura;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Setores.Enumeradores;
using System;

namespace Dominio.Setores.ObjetoValor
{
    /// <summary>
    /// Row of the sector monitoring grid; AttrColumnGrid marks the visible columns, and the
    /// remaining properties are row data.
    /// </summary>
    public class GridSetores
    {
        /// <summary>
        /// Unix epoch in UTC, used as the base for DataExecucaoTimestamp.
        /// </summary>
        private static readonly DateTime dateTimeStamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        [AttrColumnGrid("Macro Setor")]
        public string MacroSetor { get; set; }

        [AttrColumnGrid]
        public string Setor { get; set; }

        [AttrColumnGrid]
        public string Veiculo { get; set; }

        [AttrColumnGrid]
        public string Placa { get; set; }

        /// <summary>
        /// Progress-bar column; the rounded value fills both the label and the CSS width, e.g.
        /// 45.678 becomes "45.68" and "width: 45.68%".
        /// </summary>
        [AttrColumnGrid("% Concluído")]
        [AttrFormatterColumnGrid(TipoFormatterDalnolia.ProgressBar, "{value}", null, "width: {value}%")]
        public double PorcentagemRound
        {
            get
            {
                // Math.Round without a mode rounds midpoints to even, so 0.125 gives 0.12 rather
                // than 0.13.
                return Math.Round(this.Porcentagem, 2);
            }
        }

        [AttrColumnGrid("% Fora Seq")]
        [AttrFormatterColumnGrid(TipoFormatterDalnolia.ProgressBar, "{value}", null, "width: {value}%")]
        public double PorcentagemForaOrdemRound
        {
            get
            {
                // Same two-decimal rounding applied to PorcentagemForaOrdem, which drives the "%
                // Fora Seq" bar.
                return Math.Round(this.PorcentagemForaOrdem, 2);
            }
        }

        [AttrColumnGrid("% Ocupação")]
        [AttrFormatterColumnGrid(TipoFormatterDalnolia.ProgressBar, "{value}", null, "width: {value}%")]
        public int? ValorOcupacao { get; set; }

        /// <summary>
        /// AttrIdColumnGrid points the display column at TimestampDataInicioAtividade, whose
        /// yyyyMMddHHmmss text sorts in date order, unlike dd/MM/yyyy.
        /// </summary>
        [AttrColumnGrid("Data Ínicio Atividade")]
        [AttrIdColumnGrid("TimestampDataInicioAtividade")]
        public string DisplayDataInicioAtividade { get { return this.DataInicioAtividade.HasValue ? this.DataInicioAtividade.Value.ToString("dd/MM/yyyy HH:mm:ss") : null; } }

        [AttrColumnGrid("Operação")]
        public string Operacao { get; set; }

        [AttrColumnGrid]
        public string Agenda { get; set; }

        [AttrColumnGrid]
        public string Controle { get; set; }

        [AttrColumnGrid]
        public string Turno { get; set; }

        [AttrColumnGrid]
        public string Atividade { get; set; }

        [AttrColumnGrid("Situação")]
        public string Situacao { get; set; }

        [AttrColumnGrid]
        public string Logradouro { get; set; }

        [AttrColumnGrid]
        public string Motorista { get; set; }

        [AttrColumnGrid("Último Periódico")]
        [AttrIdColumnGrid("TimestampUltimoPeriodico")]
        public string DisplayUltimoPeriodico
        {
            // Same display and sort pairing as DisplayDataInicioAtividade; a missing
            // UltimoPeriodico leaves both the text and its TimestampUltimoPeriodico twin null.
            get { return this.UltimoPeriodico.HasValue ? this.UltimoPeriodico.Value.ToString("dd/MM/yyyy HH:mm:ss") : null; }
        }

        [AttrColumnGrid]
        public int? Velocidade { get; set; }

        [AttrColumnGrid("Ignição")]
        public string Ignicao { get; set; }

        [AttrColumnGrid("Contestação")]
        [AttrFormatterColumnGrid(TipoFormatterDalnolia.Icone, null, "contestacao-{value}", null)]
        public StatusContestacao Contestacao { get; set; }

        [AttrColumnGrid("Início")]
        public string Inicio { get; set; }

        [AttrColumnGrid("Término")]
        public string Termino { get; set; }


        public int CodigoAgenda { get; set; }

        public int CodigoSetorOperacao { get; set; }

        /// <summary>
        /// Nullable together with CodigoVeiculo; both go into id, where a null part becomes an
        /// empty segment.
        /// </summary>
        public int? CodigoSetor { get; set; }

        public int? CodigoVeiculo { get; set; }

        public int? CodigoTipoVeiculo { get; set; }

        public int CodigoOperacao { get; set; }

        public string VeiculoDescricao { get; set; }

        /// <summary>
        /// Raw, unrounded value; the grid shows it only through PorcentagemRound.
        /// </summary>
        public double Porcentagem { get; set; }

        public double PorcentagemForaOrdem { get; set; }

        public int? AtividadeCor { get; set; }

        public int? NivelStatus { get; set; }

        public int? CodigoAtividade { get; set; }

        /// <summary>
        /// Source for both the displayed text and its sortable twin. The '/' in the display format
        /// is the current culture's date separator, while the yyyyMMddHHmmss form has no
        /// separators.
        /// </summary>
        public DateTime? DataInicioAtividade { get; set; }

        public DateTime? UltimoPeriodico { get; set; }

        public int Alarmes { get; set; }

        public int TotalPacman { get; set; }

        public int PacmanQueimados { get; set; }

        public int Latitude { get; set; }

        public int Longitude { get; set; }

        public string Conectado { get; set; }

        /// <summary>
        /// Not nullable, so if it is never set it stays DateTime.MinValue: DataExecucaoTimestamp
        /// then comes out negative and TimestampDataExecucao becomes "00010101000000".
        /// </summary>
        public DateTime DataExecucao { get; set; }

        public DateTime DataHoraPrevisto { get; set; }

        /// <summary>
        /// Milliseconds since the epoch. DataExecucao's Kind is not taken into account, so a local
        /// time is treated as if it were UTC.
        /// </summary>
        public double DataExecucaoTimestamp
        {
            // For example, 1970-01-01 00:00:01 gives 1000.
            get { return (DataExecucao - dateTimeStamp).TotalMilliseconds; }
        }
        public int StatusAbertura { get; set; }

        public int CodigoEmpresa { get; set; }

        public int? CodigoGrupoSetor { get; set; }

        /// <summary>
        /// Row key combining sector, vehicle and control; null parts become empty, e.g. "12__A".
        /// </summary>
        public string id
        {
            get
            {
                return string.Format("{0}_{1}_{2}", CodigoSetor, CodigoVeiculo, Controle);
            }
        }

        /// <summary>
        /// Raw flag read only by the Trena column below.
        /// </summary>
        public string InconformidadeTrena { get; set; }

        [AttrColumnGrid("Trena")]
        public string Trena
        {
            // Only the exact value "T" counts as nonconforming; null or any other value shows
            // CONFORME.
            get { return InconformidadeTrena == "T" ? "INCONFORME" : "CONFORME"; }
        }

        public string CorTempoMin { get; set; }

        public string CorTempoMax { get; set; }

        public DateTime? ToleranciaTempoMin { get; set; }

        public DateTime? ToleranciaTempoMax { get; set; }

        public string TimestampUltimoPeriodico
        {
            // HH is the 24-hour clock and every field is zero-padded, so comparing these strings
            // as text puts them in chronological order.
            get { return this.UltimoPeriodico.HasValue ? this.UltimoPeriodico.Value.ToString("yyyyMMddHHmmss") : null; }
        }

        public string TimestampDataInicioAtividade
        {
            get { return this.DataInicioAtividade.HasValue ? this.DataInicioAtividade.Value.ToString("yyyyMMddHHmmss") : null; }
        }

        public string TimestampDataExecucao
        {
            // Unlike the two timestamps above, this one is never null because DataExecucao is not
            // nullable.
            get { return this.DataExecucao.ToString("yyyyMMddHHmmss"); }
        }

        public bool? InicioAtrasado { get; set; }

        public bool? TerminoAtrasado { get; set; }

        public TipoAtraso? TipoAtrasoInicio { get; set; }

        public TipoAtraso? TipoAtrasoTermino { get; set; }
    }
}
