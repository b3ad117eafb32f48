/*
 * Data-layer read contract that matches the application query contract, keyed by user code,
 * table-line code or reference date.
 */
using Contexto.Operacao.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.GestaoFrota.Contratos.Dados
{
    public interface IGestaoFrotaConsultaServicoDadosBDCache : IDisposable
    {
        IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasComVeiculos(int codigoUsuario);
        /// <summary>
        /// Takes the same codes as the application's single-line load but returns a sequence,
        /// leaving any reduction to one item to the caller.
        /// </summary>
        IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhaTabelaParaGestaoFrota(int codigoUsuario, int codigoLinhaTabela);
        IEnumerable<Veiculo> CarregarVeiculosDisponiveis(int codigoUsuario);
        IEnumerable<LinhaJornadaTrocaVeiculo> CarregarJornadasTrocasEfetuadas(DateTime dataReferencia);
    }
}
