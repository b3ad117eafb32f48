/*
 * Sends vehicle-swap commands to a remote service. Each method posts the given command to a fixed
 * operation path through the injected generic client and returns the deserialized reply.
 * Validation and execution are separate calls, and nothing here makes the caller validate first.
 */
using Dominio.GestaoFrota.ObjetoValor;
using InfraEstrutura.Geral;
using Dominio.GestaoFrota.Contratos.Aplicacao;
using Contexto.Operacao.Entidades;

namespace Dominio.GestaoFrota.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class GestaoFrotaComandoServico : IGestaoFrotaComandoServico
    {
        private readonly IClienteGenerico _client;

        public GestaoFrotaComandoServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
        }

        public RespostaComandoTrocaVeiculo TrocarVeiculoPorLinhaTabela(LinhaTabelaAlterarVeiculoComando comando)
        {
            return _client.PostObject<RespostaComandoTrocaVeiculo, LinhaTabelaAlterarVeiculoComando>("Operacao/Comando/TrocarVeiculoPorLinhaTabela", comando);
        }


        /// <summary>
        /// Disposing this service also disposes the injected client, so that client should not be
        /// shared with objects that outlive the service.
        /// </summary>
        public void Dispose()
        {
            _client.Dispose();
        }

        public RespostaValidacaoTrocaVeiculo ValidaTrocaDeVeiculo(LinhaTabelaAlterarVeiculoComando comando)
        {
            return _client.PostObject<RespostaValidacaoTrocaVeiculo, LinhaTabelaAlterarVeiculoComando>("Operacao/Comando/ValidaTrocaDeVeiculo", comando);
        }
    }

}
