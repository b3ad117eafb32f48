/*
 * Flat record of a configuration for display, holding codes, dates, macro state and application
 * names; AttrColumnGrid marks the properties shown as grid columns with the given captions.
 * Computed properties turn raw values into display text, writing dates as dd/MM/yyyy HH:mm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Aplicacao.Geral.Componente.Estrutura;

namespace Dominio.Controle.ObjetoValor
{
    public class Config
    {
        [AttrColumnGrid("Aplicação Principal")]
        public string AplicacaoInicial { get; set; }
        public List<string> Aplicacoes { get; set; }
        public int Codigo { get; set; }
        public int CodigoAppInicial { get; set; }
        public int CodigoEmpresa { get; set; }
        public int? CodigoMacro { get; set; }
        public int CodigoOperacao { get; set; }
        public DateTime DataAlteracao { get; set; }
        public DateTime DataCriacao { get; set; }
        /// <summary>
        /// The setter is internal, so only this assembly can fill the activation time; it stays
        /// null until set.
        /// </summary>
        public DateTime? DataHoraAtivacaoMacro { get; internal set; }
        public string StatusMacro { get; set; }
        [AttrColumnGrid("Macro")]
        public string DescricaoMacro { get; set; }
        [AttrColumnGrid("Operação")]
        public string DescricaoOperacao { get; set; }

        public string DescricaoMacroFormatada
        {
            get
            {
                if (string.IsNullOrEmpty(DescricaoMacro))
                    return "-";
                else
                {
                    // With no macro description the result is "-". Otherwise trimmed status V
                    // reads EM VIGÊNCIA, F reads FINALIZADA and any other value EM EDIÇÃO, e.g.
                    // "Abc - FINALIZADA", with " - " and the activation time appended when one is
                    // set.
                    return DataHoraAtivacaoMacro.HasValue
                        ? 
                        DescricaoMacro + " - " +
                            (StatusMacro.Trim().Equals("V") ? "EM VIGÊNCIA" : StatusMacro.Trim().Equals("F") ? "FINALIZADA" : "EM EDIÇÃO")
                            + " - " + DataHoraAtivacaoMacro.Value.ToString("dd/MM/yyyy HH:mm")
                        :
                        DescricaoMacro + " - " +
                            (StatusMacro.Trim().Equals("V") ? "EM VIGÊNCIA" : StatusMacro.Trim().Equals("F") ? "FINALIZADA" : "EM EDIÇÃO");

                }
            }
        }
        /// <summary>
        /// DateTime.MinValue stands for an unset date and renders as empty text instead of a
        /// year-one date.
        /// </summary>
        public string DataCriacaoFormatada { get { return DataCriacao == DateTime.MinValue ? string.Empty : DataCriacao.ToString("dd/MM/yyyy HH:mm"); } }
        public string DataAlteracaoFormatada { get { return DataAlteracao == DateTime.MinValue ? string.Empty : DataAlteracao.ToString("dd/MM/yyyy HH:mm"); } }
        /// <summary>
        /// Joins application names with bare commas, e.g. ["A","B"] gives "A,B" and an empty list
        /// gives ""; Aplicacoes must be set before this is read.
        /// </summary>
        public string Aplicacao { get { return string.Join(",", Aplicacoes); } }
    }
}
