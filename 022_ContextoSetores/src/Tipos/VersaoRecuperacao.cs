namespace Contexto.Setores.Tipos
{
    /// <summary>
    /// Only one member exists, so every recovery is tagged with the value 1.
    /// </summary>
    public enum VersaoRecuperacao
    {
        Inicial = 1
    }
}
