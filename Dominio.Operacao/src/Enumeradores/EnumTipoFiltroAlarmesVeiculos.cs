namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Opções de filtro de alarmes de veículos da tela; cada valor é o de FiltroStatusAlarmesVeiculos.
    /// </summary>
    public enum EnumTipoFiltroAlarmesVeiculos
    {
        AlarmesPendentes = FiltroStatusAlarmesVeiculos.Pendentes,

        AlarmesTratados = FiltroStatusAlarmesVeiculos.Tratados,

        Todos = FiltroStatusAlarmesVeiculos.Todos
    }
}
