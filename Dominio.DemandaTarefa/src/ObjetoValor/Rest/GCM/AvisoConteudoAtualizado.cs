/*
 * An IConteudoGcm message carrying content text; the constructor sets Conteudo, while Guid stays
 * null until assigned.
 */
using InfraEstrutura.ObjetoValor;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.GCM
{
    public class AvisoConteudoAtualizado : IConteudoGcm
    {
        public AvisoConteudoAtualizado(string conteudo)
        {
            Conteudo = conteudo;
        }

        public string Conteudo { get; set; }
        public string Guid { get; set; }
    }
}
