namespace InfraEstrutura.Filtro
{
    /// <summary>
    /// Implicit values, Igual=0 through Maior=3. Entre is the only kind that takes two bounds.
    /// </summary>
    public enum TipoFiltro
    {
        Igual,
        Entre,
        Menor,
        Maior
    }
}
