namespace InfraEstrutura.ObjetoValor
{
    /// <summary>
    /// Contrato de conteudo da mensagem para o push notification
    /// </summary>
    public interface IConteudoGcm
    {
        /// <summary>
        /// Same property name as IMensagemGcm.Guid, so one object can satisfy both contracts.
        /// </summary>
        string Guid { get; set; }
    }
}
