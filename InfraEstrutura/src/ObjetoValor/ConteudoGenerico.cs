/*
 * Payload carrying only a Guid, which MensagemGcm sets on its content.
 */
namespace InfraEstrutura.ObjetoValor
{
    public class ConteudoGenerico : IConteudoGcm
    {
        public string Guid { get; set; }
    }
}
