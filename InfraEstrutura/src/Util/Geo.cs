namespace InfraEstrutura.Util
{
    /// <summary>
    /// Importada por Ferramentas (using static); o código não usa nenhum membro dela.
    /// </summary>
    public static class Geo
    {
    }
}
