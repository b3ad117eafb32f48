/*
 * Command that wraps one ApontamentoDemanda. The property keeps its lowercase name, so the
 * constructor uses this. to tell it apart from the parameter.
 */
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class SalvarNovoApontamentoDemandaMobileComando : Comando
    {
        public ApontamentoDemanda apontamentoDemanda { get; set; }

        public SalvarNovoApontamentoDemandaMobileComando() { }

        public SalvarNovoApontamentoDemandaMobileComando(ApontamentoDemanda apontamentoDemanda)
        {
            this.apontamentoDemanda = apontamentoDemanda;
        }
    }
}
