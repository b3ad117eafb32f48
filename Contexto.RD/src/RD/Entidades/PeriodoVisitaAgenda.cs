namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Links a period to a visit period, with one flag for each weekday.
    /// </summary>
    public class PeriodoVisitaAgenda
    {
        public int Codigo { get; set; }

        public int CodigoPeriodo { get; set; }

        public int CodigoPeriodoVisita { get; set; }

        public string Apagado { get; set; }

        /// <summary>
        /// Each day is a string flag, from Sunday through Saturday.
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
