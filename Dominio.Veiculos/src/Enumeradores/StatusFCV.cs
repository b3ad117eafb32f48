namespace Dominio.Veiculos.Enumeradores
{
    using Dominio.Comum.Enumeradores;

    /// <summary>
    /// Status FCV
    /// </summary>
    public enum StatusFCV
    {
        /// <summary>
        /// Nenhum
        /// </summary>
        Nenhum = 0,

        /// <summary>
        /// Ativa
        /// </summary>
        Ativa = 1,

        /// <summary>
        /// Inativa
        /// </summary>
        Inativa = 2,

        /// <summary>
        /// Finalizada
        /// </summary>
        Finalizada = 3,
    }
}
