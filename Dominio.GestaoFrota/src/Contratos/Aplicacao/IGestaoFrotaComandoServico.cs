/*
 * Application contract for changing a table line's vehicle; implementations are disposable.
 */
using Dominio.GestaoFrota.ObjetoValor;
using System;

namespace Dominio.GestaoFrota.Contratos.Aplicacao
{
    public interface IGestaoFrotaComandoServico : IDisposable
    {
        RespostaComandoTrocaVeiculo TrocarVeiculoPorLinhaTabela(LinhaTabelaAlterarVeiculoComando comando);
        /// <summary>
        /// It takes the same command type as the swap, so a command can be validated before it is
        /// run.
        /// </summary>
        RespostaValidacaoTrocaVeiculo ValidaTrocaDeVeiculo(LinhaTabelaAlterarVeiculoComando comando);
    }
}
