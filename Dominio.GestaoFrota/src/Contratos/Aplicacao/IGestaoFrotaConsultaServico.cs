/*
 * Application read contract for fleet vehicle swaps. Table lines with vehicles and available
 * vehicles are filtered by user code, and swaps already made are filtered by a reference date.
 */
using Contexto.Operacao.Entidades;
using Dominio.GestaoFrota.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.GestaoFrota.Contratos.Aplicacao
{
    public interface IGestaoFrotaConsultaServico : IDisposable
    {
        IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasComVeiculos(int codigoUsuario);
        /// <summary>
        /// Returns a single table line, while the matching data-layer query returns a sequence.
        /// </summary>
        LinhaTabelaJornadaTrocaVeiculo CarregarLinhaTabela(int codigoUsuario, int codigoLinhaTabela);
        IEnumerable<Veiculo> CarregarVeiculosDisponiveis(int codigoUsuario);
        IEnumerable<LinhaJornadaTrocaVeiculo> CarregarJornadasTrocasEfetuadas(DateTime dataReferencia);
    }
}
