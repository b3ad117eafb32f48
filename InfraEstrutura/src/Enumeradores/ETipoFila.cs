namespace InfraEstrutura.Enumeradores
{
    /// <summary>
    /// Tipos de destino de uma fila de mensagens
    /// </summary>
    public enum ETipoFila
    {
        /// <summary>
        /// The numeric values are explicit, so reordering members does not change what a stored or
        /// sent value means.
        /// </summary>
        Queue = 0,
        Topic = 1,
        TemporaryQueue = 2,
        TemporaryTopic = 3
    }
}
