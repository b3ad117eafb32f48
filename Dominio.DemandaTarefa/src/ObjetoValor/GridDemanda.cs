/*
 * Holds one demand as a flat row of display strings and numeric codes, with attributes on each
 * property. The nullable dates DataAbertura and DataFechamento feed the read-only Abertura and
 * Fechamento strings. The Prioridade and Status strings feed the numeric NivelPrioridade and
 * NivelStatus. Because of this, setting the source property is enough to change the derived one.
 * Apontamentos and Colaboradores stay null until a caller assigns them.
 */
using Aplicacao.Geral.Componente.Estrutura;
using Aplicacao.Geral.Negocio.Enum;
using Contexto.DemandaTarefa.Entidades;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class GridDemanda
    {
        /// <summary>
        /// The empty constructor leaves every code at zero, and every string, list and date null.
        /// </summary>
        public GridDemanda()
        {

        }

        [AttrColumnGrid("ID Demanda")]
        public int Codigo { get; set; }

        public DateTime? DataAbertura { get; set; }

        /// <summary>
        /// Returns DataAbertura in the pattern dd/MM/yyyy HH:mm, with the "/" separator taken from
        /// the current culture as in any .NET custom format. When no date is set it returns the
        /// fixed mask __/__/__ __:__ instead of an empty string.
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

        [AttrColumnGrid("Responsável pela abertura da demanda")]
        public string ResponsavelAbertura { get; set; }

        public int CodigoResponsavel { get; set; }

        [AttrColumnGrid("Tipo de Demanda")]
        public string TipoServico { get; set; }

        public int CodigoTipoServico { get; set; }

        public string Operacao { get; set; }

        public int CodigoSubTipoServico { get; set; }

        public string SubTipoServico { get; set; }

        [AttrColumnGrid("Macro Setor")]
        public String MacroSetor { get; set; }

        [Description("Macro Setor")]
        public int CodigoMacroSetor { get; set; }

        [AttrColumnGrid("Região Geográfica")]
        public String Regiao { get; set; }

        [Description("Região")]
        public int CodigoRegiao { get; set; }

        [AttrColumnGrid]
        public String Setor { get; set; }

        [Description("Setor")]
        public int CodigoSetor { get; set; }

        [AttrColumnGrid("Bairro / AF")]
        public String Bairro { get; set; }

        [Description("Bairro")]
        public int CodigoBairro { get; set; }

        public DateTime? DataFechamento { get; set; }

        /// <summary>
        /// Applies the same rule as Abertura to DataFechamento, so a row with no closing date shows
        /// the mask.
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

        [Description("Responsável")]
        public int CodigoFiscal { get; set; }

        [AttrColumnGrid("Prioridade")]
        public string Prioridade { get; set; }

        [AttrColumnGrid("Status")]
        public string Status { get; set; }

        [Description("Solicitante")]
        public string NomeSolicitante { get; set; }

        [Description("Email")]
        public string EmailSolicitante { get; set; }

        [Description("Telefone")]
        public string TelefoneSolicitante { get; set; }

        [Description("Observações")]
        public string Observacao { get; set; }

        /// <summary>
        /// Latitude and Longitude are whole numbers here, unlike the doubles that
        /// ApontamentoDemanda builds by dividing by one million.
        /// </summary>
        [Description("Latitude")]
        public Nullable<int> Latitude { get; set; }

        [Description("Longitude")]
        public Nullable<int> Longitude { get; set; }

        [Description("Endereço")]
        public string Endereco { get; set; }

        /// <summary>
        /// Maps Prioridade to an ordinal where ALTA sorts first: ALTA gives 1, MEDIA gives 2, and
        /// anything else gives 3, including null. Matching is exact and case sensitive, so "Alta"
        /// also gives 3.
        /// </summary>
        public int NivelPrioridade { 
            get 
            {
                switch (Prioridade)
                {
                    case "ALTA": return 1;
                    case "MEDIA": return 2;
                    default: return 3;
                }
            } 
        }

        /// <summary>
        /// Trims Status and then matches it exactly. For example, " ABERTA " gives 2. NAO ATRIBUIDA
        /// gives 1; ABERTA, EM ANDAMENTO, DEVOLVIDA and APROVADA give 2; any other text gives 3.
        /// Status must be non-null, because Trim is called on it.
        /// </summary>
        [Description("Status")]
        public int NivelStatus
        {
            get
            {
                switch (Status.Trim())
                {
                    case "NAO ATRIBUIDA": return 1;
                    case "ABERTA": return 2;
                    case "EM ANDAMENTO": return 2;
                    case "DEVOLVIDA": return 2;
                    case "APROVADA": return 2;
                    default: return 3;
                }
            }
        }

        public int CodigoEmpresa { get; set; }
        public List<ApontamentoObservacaoDemanda> Apontamentos { get; set; }

        /// <summary>
        /// The count carries an HTML formatter with the template {value} and a width of 30. The
        /// number is assigned by the caller and is not derived from Apontamentos.
        /// </summary>
        [AttrColumnGrid("Fotos")]
        [AttrFormatterColumnGrid(Aplicacao.Geral.Componente.Estrutura.TipoFormatterDalnolia.HTML, "{value}", "tag-foto icon-cam with-value")]
        [AttrIdColumnGrid("Fotos"), AttrWidthColumnGrid(30)]
        public int QuantidadeApontamentos { get; set; }

        [Description("Status")]
        public string NomeStatus { get; set; }

        /// <summary>
        /// DataAtribuido is a string rather than a DateTime, so any formatting must happen before
        /// it is assigned.
        /// </summary>
        [Description("Data/Hora de atualização")]
        public string DataAtribuido { get; set; }

        [Description("Unidade de Medida")]
        public String CodigoMedida { get; set; }

        public List<string> Colaboradores { get; set; }
    }
}
