namespace InfraEstrutura.Json
{
    /// <summary>
    /// Interface para objetos circulares
    /// </summary>
    public interface IComReferencia
    {
        /// <summary>
        /// Sets the link back to the previous object in a circular chain.
        /// </summary>
        void PassarReferencia(IComReferencia anterior);
        void PassarReferenciaProximo(IComReferencia proximo);
    }
}
