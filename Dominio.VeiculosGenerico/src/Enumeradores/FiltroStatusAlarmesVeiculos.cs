namespace Dominio.VeiculosGenerico.Enumeradores
{
    /// <summary>
    /// Pendentes is 0, so an unset filter shows only pending alarms.
    /// </summary>
    public enum FiltroStatusAlarmesVeiculos
    {
        Pendentes = 0,
        Tratados = 1,
        Todos = 2,
        Ambos = Todos,
    }
}
