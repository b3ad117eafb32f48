/*
 * Command that wraps a single ApontamentoTarefa to be saved. The constructor stores it as given.
 */
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class SalvarApontamentoTarefaComando : Comando
    {
        public SalvarApontamentoTarefaComando(ApontamentoTarefa apontamento)
        {
            Apontamento = apontamento;
        }

        public ApontamentoTarefa Apontamento { get; set; }
    }
}
