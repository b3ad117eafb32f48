/*
 * Flat row of one demand for spreadsheet export. Properties with attributes hold display text. The
 * unattributed Codigo properties hold the numeric keys for setor, macro setor, região, bairro,
 * tipo, subtipo and fiscal. Abertura and Fechamento turn the two nullable dates into text.
 */
using Aplicacao.Geral.Componente.Estrutura;
using System;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class RelatorioDemandaExcel
    {

        [AttrColumnGrid("ID Demanda")]
        public int CodigoDemanda { get; set; }

        /// <summary>
        /// These numeric codes carry no attribute, unlike the names they sit beside.
        /// </summary>
        public int CodigoSetor { get; set; }

        public int CodigoMacroSetor { get; set; }

        public int CodigoRegiao { get; set; }

        public int CodigoBairro { get; set; }

        public int CodigoTipoServico { get; set; }

        public int CodigoSubTipoServico { get; set; }

        public int CodigoFiscal { get; set; }

        public DateTime? DataAbertura { get; set; }

        /// <summary>
        /// Returns DataAbertura as dd/MM/yyyy HH:mm, or the mask __/__/__ __:__ when the date is
        /// null, so the cell is never empty.
        /// </summary>
        [AttrColumnGrid]
        public string Abertura
        {
            get
            {
                return DataAbertura.HasValue ? DataAbertura.Value.ToString("dd/MM/yyyy HH:mm") : "__/__/__ __:__";
            }
        }

        [AttrColumnGrid]
        public string Origem { get; set; }

        [AttrColumnGrid("Responsável pela Abertura")]
        public string ResponsavelAbertura { get; set; }

        [AttrColumnGrid("Solicitante")]
        public string NomeSolicitante { get; set; }

        [AttrColumnGrid("Telefone")]
        public string TelefoneSolicitante { get; set; }

        [AttrColumnGrid("Email")]
        public string EmailSolicitante { get; set; }

        [AttrColumnGrid("Tipo Demanda")]
        public string TipoDemanda { get; set; }

        [AttrColumnGrid("Macro Setor")]
        public String MacroSetor { get; set; }

        [AttrColumnGrid("Região Geográfica")]
        public String Regiao { get; set; }

        [AttrColumnGrid]
        public String Setor { get; set; }

        [AttrColumnGrid]
        public String Bairro { get; set; }

        public DateTime? DataFechamento { get; set; }

        /// <summary>
        /// Applies the same rule to DataFechamento, so an open demand exports the mask instead of a
        /// date.
        /// </summary>
        [AttrColumnGrid]
        public string Fechamento
        {
            get
            {
                return DataFechamento.HasValue ? DataFechamento.Value.ToString("dd/MM/yyyy HH:mm") : "__/__/__ __:__";
            }
        }

        [AttrColumnGrid("Responsável")]
        public string Fiscal { get; set; }

        [AttrColumnGrid]
        public string Prioridade { get; set; }

        [AttrColumnGrid]
        public string Status { get; set; }

        [AttrColumnGrid]
        public string Endereco { get; set; }
    }
}
