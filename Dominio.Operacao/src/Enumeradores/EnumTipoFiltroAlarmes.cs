namespace Dominio.Operacao.Enumeradores
{
    /// <summary>
    /// Opções de filtro de alarmes da tela; cada valor é o de FiltroStatusAlarmes que o filtro lê.
    /// </summary>
    public enum EnumTipoFiltroAlarmes
    {
        ComAlarmes = FiltroStatusAlarmes.ComAlarmes,

        SemAlarmes = FiltroStatusAlarmes.SemAlarmes,

        AlarmesPendentes = FiltroStatusAlarmes.Pendentes,

        Validos = FiltroStatusAlarmes.Validos,

        Invalidos = FiltroStatusAlarmes.Invalidos,

        Todos = FiltroStatusAlarmes.Todos
    }
}
