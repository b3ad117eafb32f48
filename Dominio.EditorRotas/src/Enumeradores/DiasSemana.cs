/*
 * Weekdays are numbered 1 to 7 from Sunday, one above System.DayOfWeek.
 */
namespace Dominio.EditorRotas.Enumeradores
{
    public enum DiasSemana
    {
        Domingo = 1,
        Segunda = 2,
        Terça = 3,
        Quarta = 4,
        Quinta = 5,
        Sexta = 6,
        Sábado = 7
    }
}
