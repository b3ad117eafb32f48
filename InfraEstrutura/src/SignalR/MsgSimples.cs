namespace InfraEstrutura.SignalR
{
    /// <summary>
    /// Mensagem SignalR que só diz o evento ocorrido.
    /// </summary>
    public class MsgSimples
    {
        public MsgSimples(string evento)
        {
            Evento = evento;
        }

        public string Evento { get; private set; }
    }

    /// <summary>
    /// Mensagem SignalR com o evento ocorrido e os dados dele.
    /// </summary>
    public class MsgSimples<T> : MsgSimples
    {
        public MsgSimples(string evento, T dados) : base(evento)
        {
            Dados = dados;
        }

        public T Dados { get; private set; }
    }
}
