namespace Contexto.DemandaTarefa.Tipos
{
    /// <summary>
    /// Zero marks support-data changes; the other values pair an insert, update or delete with a
    /// demand or task.
    /// </summary>
    public enum TiposInformacoesModificadas
    {
        DadosApoio = 0,
        InsercaoDemanda = 1,
        AlteracaoDemanda = 2,
        ExclusaoDemanda = 3,
        InsercaoTarefa = 4,
        AlteracaoTarefa = 5,
        ExclusaoTarefa = 6
    }
}
