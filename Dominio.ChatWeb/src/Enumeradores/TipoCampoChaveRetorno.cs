namespace Dominio.ChatWeb.Enumeradores
{
    /// <summary>
    /// Enumerador que contém os tipos dos campos da procedure por vertical
    /// </summary>
    public enum TipoCampoChaveRetorno
    {
        /// <summary>
        /// Declared out of numeric order: Chave is 2 and Retorno is 1.
        /// </summary>
        Chave = 2,

        Retorno = 1,
    }
}
