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
        Maior,

        // Nomes com que o editor de rotas compara: "diferente" filtra a partir do valor (>=) e
        // "maiorIgual" até o valor (<=).
        igual = Igual,
        entre = Entre,
        diferente = Maior,
        maiorIgual = Menor
    }
}
