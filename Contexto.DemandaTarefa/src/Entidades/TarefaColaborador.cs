/*
 * Records one action on a task by the collaborator given in MatriculaColaborador and
 * NomeColaborador, with a timestamp, an integer TipoAcao and a Guid.
 */
using System;

namespace Contexto.DemandaTarefa.Entidades
{
    public class TarefaColaborador
    {
        public int Codigo { get; set; }
        public int CodigoTarefa { get; set; }
        public string MatriculaColaborador { get; set; }
        public string NomeColaborador { get; set; }
        public DateTime DataHora { get; set; }
        public int TipoAcao { get; set; }
        public string Guid { get; set; }

        public virtual Tarefa Tarefa { get; set; }
    }
}
