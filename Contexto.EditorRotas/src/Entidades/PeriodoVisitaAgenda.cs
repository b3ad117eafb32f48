/*
 * Plain data record that ties a period code and a visit-period code to a deletion flag and one
 * string field per weekday.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class PeriodoVisitaAgenda
    {
        public int Codigo { get; set; }
        public int CodigoPeriodo { get; set; }
        public int CodigoPeriodoVisita { get; set; }
        public string Apagado { get; set; }
        /// <summary>
        /// The day fields are plain strings, and nothing in this class limits which values they
        /// hold.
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
