/*
 * Implements the data-layer query contract as a decorator over another
 * IEditorLinhasConsultaServicoDados. Every query, including the OData-options line lookup, passes
 * its arguments straight to the wrapped service and returns that service's result unchanged.
 * Disposing this object disposes the wrapped service with it.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Web.Http.OData.Query;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Contratos.Dados;
using Dominio.EditorLinhas.ObjetoValor;
using InfraEstrutura.Geral;

#endregion

namespace Dominio.EditorLinhas.Servicos.Dados
{
    public class EditorLinhasConsultaServicoDadosCache : IEditorLinhasConsultaServicoDados
    {
        private readonly ICache _cache;
        private readonly IEditorLinhasConsultaServicoDados _servico;

        public EditorLinhasConsultaServicoDadosCache(IEditorLinhasConsultaServicoDados servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        /// <summary>
        /// Only the wrapped service is disposed; the ICache is left to whoever supplied it.
        /// </summary>
        public void Dispose()
        {
            _servico.Dispose();
        }

        #region Gestão de Linhas

        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            return _servico.CarregarLinhas(codigoEmpresa);
        }

        /// <summary>
        /// The ODataQueryOptions are handed on unchanged to the wrapped service.
        /// </summary>
        public IEnumerable<Linha> CarregarLinhaPorCodigo(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarLinhaPorCodigo(queryOptions);
        }

        public IEnumerable<TerminalCoordenadas> CarregarTerminais(int codigoEmpresa)
        {
            return _servico.CarregarTerminais(codigoEmpresa);
        }

        public IEnumerable<TerminaisLinhas> CarregarTerminais(int codigoEmpresa, int codigoLinha)
        {
            return _servico.CarregarTerminais(codigoEmpresa, codigoLinha);
        }

        public IEnumerable<PontoOnibusCoordenadasOV> CarregarPontos(int codigoEmpresa, int codigoLinha)
        {
            return _servico.CarregarPontos(codigoEmpresa, codigoLinha);
        }

        #endregion

        public IEnumerable<LinhaEnlace> CarregarEnlaces(int codigoLinha)
        {
            return _servico.CarregarEnlaces(codigoLinha);
        }

        public Empresa CarregarParametrosEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarParametrosEmpresa(codigoEmpresa);
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarHistoricoContextoFcv(codigoVeiculo, dataInicio, dataFim);
        }
    }
}
