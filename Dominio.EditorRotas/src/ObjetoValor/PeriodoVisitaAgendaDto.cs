/*
 * Links a period to a visit period and a weekly agenda, with a text deletion flag.
 */
#region using directives


#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class PeriodoVisitaAgendaDto
    {
        #region Properties

        public int Codigo { get; set; }

        public int CodigoPeriodo { get; set; }

        public int CodigoPeriodoVisita { get; set; }

        public string Apagado { get; set; }

        public AgendaSemana Agenda { get; set; }
        #endregion
    }
}
