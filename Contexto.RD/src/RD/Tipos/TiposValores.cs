namespace Contexto.RD.Tipos
{
    /// <summary>
    /// Emunerador com os tipos de domínio dos campos da RD.
    /// </summary>
    public enum TiposValores
    {
        /// <summary>
        /// Valor de campo do tipo string.
        /// </summary>
        String = 1,

        /// <summary>
        /// Valor de campo do tipo int.
        /// </summary>
        Int = 2,

        /// <summary>
        /// Valor de campo do tipo float.
        /// </summary>
        Float = 3,

        /// <summary>
        /// Valor escolhido de uma lista, gravado como texto.
        /// </summary>
        Lista = String
    }
}
