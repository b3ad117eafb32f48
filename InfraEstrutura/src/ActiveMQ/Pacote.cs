namespace InfraEstrutura.ActiveMQ
{
    /// <summary>
    /// Envelope das mensagens publicadas nos tópicos: o conteúdo segue em Mensagem.
    /// </summary>
    public class Pacote<T> where T : class
    {
        public T Mensagem { get; set; }
    }
}
