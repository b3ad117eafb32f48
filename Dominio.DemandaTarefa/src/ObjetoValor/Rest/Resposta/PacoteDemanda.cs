/*
 * Pairs an action from TiposAcoesDemandaTarefa, serialized through DescricaoEnumConverter, with a
 * DemandaMobile, which may hold a subclass such as ResumoDemanda.
 */
using InfraEstrutura;
using Newtonsoft.Json;
using InfraEstrutura.Utils.Json;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class PacoteDemanda
    {
        [JsonConverter(typeof(DescricaoEnumConverter))]
        public Enumeradores.TiposAcoesDemandaTarefa Acao { get; set; }

        public DemandaMobile Demanda { get; set; }
    }
}
