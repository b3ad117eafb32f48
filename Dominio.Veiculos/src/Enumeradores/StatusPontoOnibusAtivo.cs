namespace Dominio.Veiculos.Enumeradores
{
    /// <summary>
    /// The values 1 to 3 match the situations set in passage control, so do not renumber them.
    /// </summary>
    public enum StatusPontoOnibusAtivo
    {
        /// <summary>
        /// Situação inicializada com 1 no controle de passagens
        /// </summary>
        NaoRealizado = 1,

        /// <summary>
        /// Situação inicializada com 2 no controle de passagens
        /// </summary>
        Realizado = 2,

        /// <summary>
        /// Situação inicializada com 3 no controle de passagens
        /// </summary>
        Suprimido = 3,
    }
}
