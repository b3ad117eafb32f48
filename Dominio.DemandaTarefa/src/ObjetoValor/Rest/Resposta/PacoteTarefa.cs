/*
 * Pairs an action from TiposAcoesDemandaTarefa, serialized through DescricaoEnumConverter, with a
 * TarefaMobile, which may hold a subclass such as ResumoTarefa.
 */
using InfraEstrutura;
using Newtonsoft.Json;
using InfraEstrutura.Utils.Json;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class PacoteTarefa
    {
        [JsonConverter(typeof(DescricaoEnumConverter))]
        public Enumeradores.TiposAcoesDemandaTarefa Acao { get; set; }

        public TarefaMobile Tarefa { get; set; }
    }
}
