/*
 * Serves read queries for lines, terminals, links, company parameters, tracking history and bus
 * stops. It builds a database query service over the injected data service, then a cache-backed
 * service over that one and the injected cache. Most calls go through the cache-backed service,
 * but the OData lookup and the stop query go straight to the database layer. Every public query
 * catches any exception, logs it and returns null. Callers must therefore test for null instead of
 * expecting an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;
using Contexto.EditorLinhas.DB;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Contratos.Dados;
using Dominio.EditorLinhas.Especificacao;
using Dominio.EditorLinhas.ObjetoValor;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.EditorLinhas.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class EditorLinhasConsultaServicoDados : IEditorLinhasConsultaServicoDados, IDisposable
    {
        private IConsultaEntidadesDominioServico<ContextoEditorLinhas> _servicoBD;
        private ICache _cache;
        private EditorLinhasConsultaServicoDadosBD _ServicoLinhasBD;
        /// <summary>
        /// Layered over _ServicoLinhasBD and _cache, so both must exist before it is created.
        /// </summary>
        private EditorLinhasConsultaServicoDadosCache _ServicoLinhasCache;

        public EditorLinhasConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoEditorLinhas> servicoBD, ICache cache)
        {
            _servicoBD = servicoBD;
            _cache = cache;
            // Built first because the cache-backed service on the next line takes this instance as
            // its source; both share the same _servicoBD.
            _ServicoLinhasBD = new EditorLinhasConsultaServicoDadosBD(_servicoBD);
            _ServicoLinhasCache = new EditorLinhasConsultaServicoDadosCache(_ServicoLinhasBD, _cache);
        }

        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            try
            {
                // The sequence is returned without ToList, so any work it defers until enumeration
                // runs outside this try and its errors reach the caller.
                return this._ServicoLinhasCache.CarregarLinhas(codigoEmpresa);
            }
            catch (Exception err)
            {
                InfraEstrutura.Logger.Error(err);
                return null;
            }
        }

        public IEnumerable<Linha> CarregarLinhaPorCodigo(ODataQueryOptions queryOptions)
        {
            try
            {
                // Bypasses the cache and queries the data service directly, loading the
                // LinhasEntidades and Rotogramas navigations along with each line.
                return _servicoBD.CarregarPorODataQuery<Linha>(queryOptions, t => t.LinhasEntidades, t => t.Rotogramas);
            }
            catch (Exception err)
            {
                InfraEstrutura.Logger.Error(err);
                return null;
            }
        }

        public IEnumerable<TerminalCoordenadas> CarregarTerminais(int codigoEmpresa)
        {
            try
            {
                // ToList forces enumeration inside the try, so failures while reading are logged
                // here and turned into null.
                return this._ServicoLinhasCache.CarregarTerminais(codigoEmpresa).ToList();
            }
            catch (Exception err)
            {
                InfraEstrutura.Logger.Error(err);
                return null;
            }
        }

        public IEnumerable<TerminaisLinhas> CarregarTerminais(int codigoEmpresa, int codigoLinha)
        {
            try
            {
                return this._ServicoLinhasCache.CarregarTerminais(codigoEmpresa, codigoLinha).ToList();
            }
            catch (Exception err)
            {
                InfraEstrutura.Logger.Error(err);
                return null;
            }
        }

        public IEnumerable<LinhaEnlace> CarregarEnlaces(int codigoLinha)
        {
            try
            {
                // Materialised here for the same reason, so errors while reading links are caught
                // by this try.
                return this._ServicoLinhasCache.CarregarEnlaces(codigoLinha).ToList();
            }
            catch (Exception err)
            {
                InfraEstrutura.Logger.Error(err);
                return null;
            }

        }

        public Empresa CarregarParametrosEmpresa(int codigoEmpresa)
        {
            try
            {
                return this._ServicoLinhasCache.CarregarParametrosEmpresa(codigoEmpresa);
            }
            catch (Exception err)
            {
                InfraEstrutura.Logger.Error(err);
                return null;
            }
        }

        public void Dispose()
        {
			// The data service is also held by _ServicoLinhasBD, so that instance cannot query
			// after this call. The cache is only dereferenced, not disposed.
			_servicoBD.Dispose();
            _cache = null;
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            try
            {
                // Passed through without ToList, so the date-range query runs when the caller
                // enumerates it, outside this try.
                return this._ServicoLinhasCache.CarregarHistoricoContextoFcv(codigoVeiculo, dataInicio, dataFim);
            }
            catch (Exception err)
            {
                InfraEstrutura.Logger.Error(err);
                return null;
            }
        }

        public IEnumerable<PontoOnibusCoordenadasOV> CarregarPontos(int codigoEmpresa, int codigoLinha)
        {
            try
            {
                // Goes to the database layer directly rather than through the cache-backed
                // service.
                return this._ServicoLinhasBD.CarregarPontos(codigoEmpresa, codigoLinha).ToList();
            }
            catch (Exception err)
            {
                InfraEstrutura.Logger.Error(err);
                return null;
            }
        }
    }
}
