namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Enum utilizado para definir o Filtro do StatusAlarme
    /// realizar o filtro de VeiculosAlarmes
    /// </summary>
    public enum FiltroStatusAlarmesVeiculos
    {
        /// <summary>
        /// Only alarms that have not been handled yet.
        /// </summary>
        Pendentes = 0,

        /// <summary>
        /// Filtra Todos: Válido, Abonado, Inválido
        /// </summary>
        Tratados = 1,

        /// <summary>
        /// Filtra Todos : Válido, Pendente, Abonado, Inválido
        /// </summary>
        Todos = 2
    }
}
