/*
 * Holds one row of the sector contestation grid, where the displayed columns are computed from raw
 * fields on every read. Data supplies both the date-only text and the full sort key, SituacaoSetor
 * supplies the situation text through Descricao, and Inconformidade decides the Conforme column.
 */
using Aplicacao.Geral.Componente.Estrutura;
using Aplicacao.Geral.Componente.Utils;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Setores.Enumeradores;
using System;
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    /// <summary>
    /// Row of the sector contestation grid, showing one sector and operation per date.
    /// </summary>
    public class GridSetoresContestacao
    {
        [AttrColumnGrid("Macro Setor")]
        public string MacroSetor { get; set; }

        [AttrColumnGrid]
        public string Setor { get; set; }

        [AttrColumnGrid]
        public string Agenda { get; set; }

        [AttrColumnGrid("Operação")]
        public string Operacao { get; set; }

        [AttrColumnGrid("Veículo")]
        public string VeiculoContestacao { get; set; }

        [AttrColumnGrid("% Concluído")]
        [AttrFormatterColumnGrid(TipoFormatterDalnolia.ProgressBar, "{value}", null, "width: {value}%")]
        public double PorcentagemRound
        {
            get
            {
                // Same midpoint-to-even, two-decimal rounding as in GridSetores, so 0.125 shows as
                // 0.12.
                return Math.Round(this.Porcentagem, 2);
            }
        }

        /// <summary>
        /// Displays the date only, but sorting uses DataTimestamp, which keeps the time as well.
        /// </summary>
        [AttrColumnGrid("Data")]
        [AttrIdColumnGrid("DataTimestamp")]
        public string DataDisplay { get { return this.Data.ToString("dd/MM/yyyy"); } }

        [AttrColumnGrid("Situação")]
        public string Situacao { get { return this.SituacaoSetor.Descricao(); } }

        [AttrColumnGrid("Status")]
        [AttrFormatterColumnGrid(TipoFormatterDalnolia.Icone, "{texto}", "contestacao-{value}", null)]
        public StatusContestacao Contestacao { get; set; }

        [AttrColumnGrid("Responsável")]
        public string Responsavel { get; set; }

        public int CodigoSetor { get; set; }

        public int? CodigoGrupoSetor { get; set; }

        public int CodigoSetorOperacao { get; set; }

        public int CodigoOperacao { get; set; }

        public DateTime Data { get; set; }

        public string Inconformidade { get; set; }

        /// <summary>
        /// Keeps the hours, minutes and seconds, so rows on the same day still sort by time.
        /// </summary>
        public String DataTimestamp { get { return this.Data.ToString("yyyyMMddHHmmss"); } }

        public TipoSituacaoSetor SituacaoSetor { get; set; }

        public IEnumerable<VeiculoSituacao> VeiculosSituacao { get; set; }

        public double Porcentagem { get; set; }

        [AttrColumnGrid("Conforme")]
        public string Conforme { get { return string.IsNullOrEmpty(this.Inconformidade) || this.Inconformidade.Equals("F") ? "SIM" : "NÃO"; } }
    }
}
