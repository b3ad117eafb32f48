/*
 * Data-layer read contract that returns entities from Contexto.EditorLinhas.Entidades rather than
 * value objects. The exception is stops, which come back directly as PontoOnibusCoordenadasOV. The
 * terminal overloads return different entity types for company-only and company-and-line lookups.
 */
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Web.Http.OData.Query;

namespace Dominio.EditorLinhas.Contratos.Dados
{
    public interface IEditorLinhasConsultaServicoDados : IDisposable
    {
        IEnumerable<Linha> CarregarLinhas(int codigoEmpresa);

        /// <summary>
        /// Takes ODataQueryOptions instead of codes and returns a sequence, whereas the application
        /// contract's CarregarLinhaPorCodigo returns one LinhaOV.
        /// </summary>
        IEnumerable<Linha> CarregarLinhaPorCodigo(ODataQueryOptions queryOptions);

        IEnumerable<TerminalCoordenadas> CarregarTerminais(int codigoEmpresa);

        IEnumerable<TerminaisLinhas> CarregarTerminais(int codigoEmpresa, int codigoLinha);

        IEnumerable<PontoOnibusCoordenadasOV> CarregarPontos(int codigoEmpresa, int codigoLinha);

        IEnumerable<LinhaEnlace> CarregarEnlaces(int codigoLinha);

        Empresa CarregarParametrosEmpresa(int codigoEmpresa);
    
        IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);
    }
}
