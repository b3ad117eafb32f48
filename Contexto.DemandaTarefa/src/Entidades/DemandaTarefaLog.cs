/*
 * Header of a change record made by CodigoUsuario at DataHora for a Demanda or a Tarefa, both
 * nullable, with a reason and its per-field Alteracoes.
 */
using System;
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades
{
    public class DemandaTarefaLog
    {
        public int Codigo { get; set; }
        public int? CodigoDemanda { get; set; }
        public int? CodigoTarefa { get; set; }
        public DateTime DataHora { get; set; }
        public int CodigoUsuario { get; set; }
        public string MotivoAlteracoes { get; set; }
        public virtual ICollection<DemandaTarefaLogAlteracoes> Alteracoes { get; set; }
    }
}
