/*
 * Ties a colaborador, by matrícula and name, to a Demanda, with a timestamp, an integer TipoAcao
 * and a Guid string.
 */
using System;

namespace Contexto.DemandaTarefa.Entidades
{
    public class DemandaColaborador
    {
        public int Codigo { get; set; }
        public int CodigoDemanda { get; set; }
        public string MatriculaColaborador { get; set; }
        public string NomeColaborador { get; set; }
        public DateTime DataHora { get; set; }
        public int TipoAcao { get; set; }
        public string Guid { get; set; }

        public virtual Demanda Demanda { get; set; }
    }
}
