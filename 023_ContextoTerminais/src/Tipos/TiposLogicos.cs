namespace Contexto.Terminais.Tipos
{
    public enum TiposLogicos
    {
        /// <summary>
        /// Stored values are 0 and 1, so changing them alters data already saved.
        /// </summary>
        False = 0,
        True = 1,
    }
}
