namespace Dominio.EditorRotas.ObjetoValor
{
    /// <summary>
    /// Mensagem SignalR do editor de rotas com o evento, os dados da rota e o endereço da etapa do
    /// editor em que ela continua.
    /// </summary>
    public class MsgEtapaRota<TEvento, TDados, TLink>
    {
        public MsgEtapaRota(TEvento evento, TDados dados, TLink link)
        {
            Evento = evento;
            Dados = dados;
            Link = link;
        }

        public TEvento Evento { get; private set; }

        public TDados Dados { get; private set; }

        public TLink Link { get; private set; }
    }
}
