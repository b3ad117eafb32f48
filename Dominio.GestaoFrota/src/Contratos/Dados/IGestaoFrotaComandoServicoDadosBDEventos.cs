/*
 * Data-layer command contract with the same method signatures and disposable lifetime as the
 * application command contract.
 */
using Dominio.GestaoFrota.ObjetoValor;
using System;

namespace Dominio.GestaoFrota.Contratos.Dados
{
    public interface IGestaoFrotaComandoServicoDadosBDEventos : IDisposable
    {
        RespostaComandoTrocaVeiculo TrocarVeiculoPorLinhaTabela(LinhaTabelaAlterarVeiculoComando comando);
        RespostaValidacaoTrocaVeiculo ValidaTrocaDeVeiculo(LinhaTabelaAlterarVeiculoComando comando);
    }
}
