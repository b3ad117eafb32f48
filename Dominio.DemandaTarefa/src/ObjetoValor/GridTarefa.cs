/*
 * Holds one task as a flat row: numeric codes paired with display names, nullable start and end
 * times turned into text, and the scheduling flag turned into a condition label. Each derived
 * property reads its source on every call, so it reflects the latest value set.
 */
using Aplicacao.Geral.Componente.Estrutura;
using Aplicacao.Geral.Negocio.Enum;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class GridTarefa
    {
        [AttrColumnGrid("ID Tarefa")]
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }

        [Description("Data de início de execução da tarefa")]
        public Nullable<DateTime> DataHoraInicio { get; set; }

        /// <summary>
        /// String.Format with {0:dd/MM/yyyy HH:mm} produces the same text as ToString with that
        /// pattern. Without a start time, the mask __/__/__ __:__ is returned.
        /// </summary>
        [AttrColumnGrid("Inicio")]
        public string DataHoraInicioDisplay
        {
            get
            {
                return DataHoraInicio.HasValue ? String.Format("{0:dd/MM/yyyy HH:mm}", DataHoraInicio.Value) : "__/__/__ __:__";
            }
        }

        [Description("Macro Setor")]
        public int CodigoMacroSetor { get; set; }

        [AttrColumnGrid("Macro Setor")]
        public string MacroSetor { get; set; }

        [Description("Região")]
        public int CodigoRegiao { get; set; }

        [AttrColumnGrid("Região")]
        public string Regiao { get; set; }

        [Description("Setor")]
        public int CodigoSetor { get; set; }

        [AttrColumnGrid("Setor")]
        public string Setor { get; set; }

        [Description("Bairro")]
        public int CodigoBairro { get; set; }

        [AttrColumnGrid("Bairro / AF")]
        public string Bairro { get; set; }

        [Description("Data final de execução da tarefa")]
        public Nullable<DateTime> DataHoraFim { get; set; }

        /// <summary>
        /// Applies the same rule to the end time, so an unfinished or unscheduled task shows the
        /// mask.
        /// </summary>
        [AttrColumnGrid("Fim")]
        public string DataHoraFimDisplay
        {
            get
            {
                return DataHoraFim.HasValue ? String.Format("{0:dd/MM/yyyy HH:mm}", DataHoraFim.Value) : "__/__/__ __:__";
            }
        }

        [Description("Responsável")]
        public int CodigoFiscal { get; set; }

        [AttrColumnGrid("Responsável")]
        public string Fiscal { get; set; }

        public int CodigoEquipe { get; set; }

        [AttrColumnGrid("Equipe")]
        public string Equipe { get; set; }

        /// <summary>
        /// The Status enum and NomeStatus are set separately, and nothing in this class keeps them
        /// in step.
        /// </summary>
        public StatusTarefa Status { get; set; }

        [AttrColumnGrid("Status")]
        public string NomeStatus { get; set; }

        [Description("Condição da tarefa")]
        public string StatusAgendamento { get; set; }

        /// <summary>
        /// "T" gives ENVIADA, an empty string gives an empty string, and any other value gives NÃO
        /// ENVIADA. The comparison is ordinal and case sensitive, so "t" yields NÃO ENVIADA.
        /// StatusAgendamento must not be null, since Equals is called on it.
        /// </summary>
        [AttrColumnGrid("Condição")]
        public string Condicao
        {
            get
            {
                if (StatusAgendamento.Equals("T"))
                    return "ENVIADA";
                else if (StatusAgendamento.Equals(""))
                    return "";
                return "NÃO ENVIADA";
            }
        }

        /// <summary>
        /// Unlike in GridDemanda, this count is nullable, so a row can hold no value rather than
        /// zero.
        /// </summary>
        [AttrColumnGrid("Fotos")]
        [AttrFormatterColumnGrid(Aplicacao.Geral.Componente.Estrutura.TipoFormatterDalnolia.HTML, "{value}", "tag-foto icon-cam with-value")]
        [AttrIdColumnGrid("Fotos"), AttrWidthColumnGrid(30)]
        public int? QuantidadeApontamentos { get; set; }

        public String MotivoAlteracoes { get; set; }

        [Description("Unidade de Medida")]
        public String CodigoMedida { get; set; }

        [Description("Medição")]
        public String Medida { get; set; }

        /// <summary>
        /// Service type and subtype codes are strings here, while GridDemanda keeps them as int.
        /// </summary>
        [Description("Tipo de Serviço")]
        public String CodigoTipoServico { get; set; }

        [Description("Subtipo de Serviço")]
        public String CodigoSubTipoServico { get; set; }

        [Description("Observações")]
        public String Observacao { get; set; }

        [Description("Colaborador")]
        public List<String> Colaboradores { get; set; }
    }
}
