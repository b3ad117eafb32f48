/*
 * Holds one task with location codes, team, optional start, end and sent times, status and owning
 * company, plus its entries and collaborators. Clone gives a shallow copy sharing collections and
 * references.
 */
using System;
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades
{
    public class Tarefa : ICloneable
    {
        public int Codigo { get; set; }
        public int CodigoMacroSetor { get; set; }
        public int CodigoSetor { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public int CodigoFiscal { get; set; }
        public int CodigoEquipe { get; set; }
        public DateTime? DataHoraInicio { get; set; }
        public DateTime? DataHoraFim { get; set; }
        public string Observacao { get; set; }
        public DateTime? DataHoraEnviado { get; set; }
        public Tipos.StatusTarefa Status { get; set; }
        public string NomeStatus { get; set; }
        public string StatusAgendamento { get; set; }
        /// <summary>
        /// QuantidadeApontamentos is int? here but a plain int in Demanda, so code shared by both
        /// must handle null.
        /// </summary>
        public int? QuantidadeApontamentos { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Guid { get; set; }

        public virtual ICollection<TarefaApontamento> ApontamentoTarefas { get; set; }
        public virtual Empresa Empresa { get; set; }
        public virtual ICollection<TarefaColaborador> ColaboradoresTarefa { get; set; }

        /// <summary>
        /// MemberwiseClone copies fields as they are, so the clone and the original share
        /// ApontamentoTarefas, ColaboradoresTarefa and Empresa.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
