/*
 * Alarm status filter with explicit values; the default, 0, is Pendentes.
 */
namespace Dominio.Veiculos.Enumeradores
{
    public enum FiltroStatusAlarmesVeiculos
    {
        Pendentes = 0,

        Tratados = 1,

        Todos = 2
    }
}
