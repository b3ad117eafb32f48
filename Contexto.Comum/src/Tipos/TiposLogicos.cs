namespace Contexto.Comum.Tipos
{
    /// <summary>
    /// Enum de tipos lógicos
    /// </summary>
    public enum TiposLogicos
    {
        /// <summary>
        /// The values 0 and 1 match the usual numeric false and true, so a cast to int gives the
        /// stored flag.
        /// </summary>
        False = 0,
        True = 1,
        Nao = False,
        Sim = True
    }
}
