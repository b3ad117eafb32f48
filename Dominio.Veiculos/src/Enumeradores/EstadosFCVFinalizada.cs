namespace Dominio.Veiculos.Enumeradores
{
    /// <summary>
    /// Status FCV Finalizada
    /// </summary>
    public enum EstadosFCVFinalizada
    {
        /// <summary>
        /// Válida
        /// </summary>
        Valida = 0,

        /// <summary>
        /// Anulada
        /// </summary>
        Anulada
    }
}
