using Dominio.GestaoFrota.ObjetoValor;
using System;

namespace Dominio.GestaoFrota.Contratos.Dados
{
    /// <summary>
    /// Implementations are disposable, so callers release them after the swap or its validation.
    /// </summary>
    public interface IGestaoFrotaComandoServicoDados : IDisposable
    {
        RespostaComandoTrocaVeiculo TrocarVeiculoPorLinhaTabela(LinhaTabelaAlterarVeiculoComando comando);
        RespostaValidacaoTrocaVeiculo ValidaTrocaDeVeiculo(LinhaTabelaAlterarVeiculoComando comando);
    }
}
