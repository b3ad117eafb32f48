namespace Contexto.Setores.Tipos
{
    /// <summary>
    /// Explicit values from 1 keep the stored codes stable, so zero never maps to a member.
    /// </summary>
    public enum TiposValores
    {
        /// <summary>
        /// Tipo texto
        /// </summary>
        String = 1,

        /// <summary>
        /// Tipo valor inteiro
        /// </summary>
        Int = 2,

        /// <summary>
        /// Tipo valor decimal
        /// </summary>
        Float = 3,

        /// <summary>
        /// Tipo texto, o mesmo que String
        /// </summary>
        Texto = String
    }
}
