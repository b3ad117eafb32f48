/*
 * Flat row of one task for spreadsheet export. It keeps unattributed numeric codes beside the
 * attributed display names. Inicio and Fim turn the nullable start and end into text.
 */
using Aplicacao.Geral.Componente.Estrutura;
using System;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class RelatorioTarefaExcel
    {
        #region Cabeçalho

        [AttrColumnGrid("ID Tarefa")]
        public int CodigoTarefa { get; set; }

        public int CodigoSetor { get; set; }

        public int CodigoMacroSetor { get; set; }

        public int CodigoRegiao { get; set; }

        public int CodigoBairro { get; set; }

        public int CodigoFiscal { get; set; }

        public int CodigoEquipe { get; set; }

        public DateTime? DataInicio { get; set; }

        /// <summary>
        /// Returns DataInicio as dd/MM/yyyy HH:mm, or the mask __/__/__ __:__ when it is null.
        /// </summary>
        [AttrColumnGrid]
        public string Inicio
        {
            get
            {
                return DataInicio.HasValue ? DataInicio.Value.ToString("dd/MM/yyyy HH:mm") : "__/__/__ __:__";
            }
        }

        [AttrColumnGrid("Macro Setor")]
        public String MacroSetor { get; set; }

        [AttrColumnGrid("Região")]
        public String Regiao { get; set; }

        [AttrColumnGrid]
        public String Setor { get; set; }

        [AttrColumnGrid]
        public String Bairro { get; set; }

        public DateTime? DataFim { get; set; }

        /// <summary>
        /// Applies the same rule to DataFim, so a task without an end shows the mask.
        /// </summary>
        [AttrColumnGrid]
        public string Fim
        {
            get
            {
                return DataFim.HasValue ? DataFim.Value.ToString("dd/MM/yyyy HH:mm") : "__/__/__ __:__";
            }
        }

        [AttrColumnGrid("Responsável")]
        public String Fiscal { get; set; }

        [AttrColumnGrid]
        public String Equipe { get; set; }

        [AttrColumnGrid("Status")]
        public String Status { get; set; }

        /// <summary>
        /// The requester fields carry no attribute, unlike the columns listed above them.
        /// </summary>
        public String NomeSolicitante { get; set; }

        public string EmailSolicitante { get; set; }

        public string TelefoneSolicitante { get; set; }

        #endregion
    }
}
