/*
 * Four tags with explicit, non-sequential values. Each member keeps its number whatever order it
 * is declared in.
 */
namespace Dominio.DemandaTarefa.Enumeradores
{
    public enum PropertyTags
    {
        Latitude = 2,
        Longitude = 4,
        Date = 29,
        Time = 7
    }
}
