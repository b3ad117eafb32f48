namespace Dominio.Veiculos.Enumeradores
{
    /// <summary>
    /// Tipo de inconformidade que a FCV possui
    /// </summary>
    public enum TipoInconformidadeFCV
    {
        /// <summary>
        /// Inativa
        /// </summary>
        Inativa = 0,

        /// <summary>
        /// Original
        /// </summary>
        Original,

        /// <summary>
        /// Splitada
        /// </summary>
        Splitada,

        /// <summary>
        /// Com terminal anulado
        /// </summary>
        ComTerminalAnulado
    }
}
