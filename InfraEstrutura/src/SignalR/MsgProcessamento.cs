namespace InfraEstrutura.SignalR
{
    /// <summary>
    /// Aviso SignalR do fim de um processamento feito em segundo plano, com a mensagem do evento.
    /// </summary>
    public class MsgProcessamento<T>
    {
        public MsgProcessamento(T processamento)
        {
            Processamento = processamento;
        }

        public T Processamento { get; private set; }
    }

    /// <summary>
    /// Aviso de processamento acompanhado de um texto para o usuário.
    /// </summary>
    public class MsgProcessamento<T, TMensagem> : MsgProcessamento<T>
    {
        public MsgProcessamento(T processamento, TMensagem mensagem) : base(processamento)
        {
            Mensagem = mensagem;
        }

        public TMensagem Mensagem { get; private set; }
    }
}
