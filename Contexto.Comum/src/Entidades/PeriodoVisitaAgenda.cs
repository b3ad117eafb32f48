/*
 * Weekday schedule row tying a period code to a visit period code.
 */
namespace Contexto.Comum.Entidades
{
    public class PeriodoVisitaAgenda
    {
        public int Codigo { get; set; }
        public int CodigoPeriodo { get; set; }
        public int CodigoPeriodoVisita { get; set; }
        public string Apagado { get; set; }
        /// <summary>
        /// One string per weekday, Domingo to Sabado, so any combination of days can be marked.
        /// </summary>
        public string Domingo { get; set; }
        public string Segunda { get; set; }
        public string Terca { get; set; }
        public string Quarta { get; set; }
        public string Quinta { get; set; }
        public string Sexta { get; set; }
        public string Sabado { get; set; }
    }
}
