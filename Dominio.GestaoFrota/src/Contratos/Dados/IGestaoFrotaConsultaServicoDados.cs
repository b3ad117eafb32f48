using Contexto.Operacao.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.GestaoFrota.Contratos.Dados
{
    /// <summary>
    /// Disposable like the command contract. Every query is scoped by user code except completed
    /// swaps, which are selected by reference date alone.
    /// </summary>
    public interface IGestaoFrotaConsultaServicoDados : IDisposable
    {
        IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasComVeiculos(int codigoUsuario);
        IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhaTabelaParaGestaoFrota(int codigoUsuario, int codigoLinhaTabela);
        IEnumerable<Veiculo> CarregarVeiculosDisponiveis(int codigoUsuario);
        IEnumerable<LinhaJornadaTrocaVeiculo> CarregarJornadasTrocasEfetuadas(DateTime dataReferencia);
    }
}
