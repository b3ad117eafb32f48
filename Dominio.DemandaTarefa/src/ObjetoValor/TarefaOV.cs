/*
 * Carries a task's numeric codes, raw start and end times, status and child lists without any
 * display formatting. ApontamentoTarefas holds entity objects, while Colaboradores holds report
 * rows.
 */
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using System;
using System.Collections.Generic;
namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class TarefaOV
    {
        public int Codigo { get; set; }
        public int CodigoMacroSetor { get; set; }
        public int CodigoSetor { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public int CodigoFiscal { get; set; }
        public int CodigoEquipe { get; set; }
        public Nullable<DateTime> DataHoraInicio { get; set; }
        public Nullable<DateTime> DataHoraFim { get; set; }
        public String Observacao { get; set; }
        /// <summary>
        /// Status and NomeStatus are separate fields, so a caller must set both for them to agree.
        /// </summary>
        public StatusTarefa Status { get; set; }
        public String NomeStatus { get; set; }
        public string StatusAgendamento { get; set; }
        public int CodigoEmpresa { get; set; }
        public int? QuantidadeApontamentos { get; set; }
        public string MotivoAlteracoes { get; set; }
        public List<TarefaApontamento> ApontamentoTarefas { get; set; }
        public List<ColaboradoresRelatorioTarefa> Colaboradores { get; set; }

    }
}
