/*
 * Time units numbered from 1, as taken by FiltrarTempoParado's tipo.
 */
namespace Dominio.SetoresShape.Enumeradores
{
    public enum TiposHoras
    {
        Minutos = 1,
        Horas = 2,
        Dias = 3,
    }
}
