/*
 * Reads line data from the remote EditorLinhas/Consulta endpoints through IClienteGenerico,
 * passing codes as query string values. Entities are mapped to OV types with AutoMapper maps
 * registered in the constructor. Single-line lookups go through an
 * EditorLinhasConsultaServicoCache built with this instance, which stores the loaded line in
 * ICache and sends its other queries back here. Most list queries return null rather than an empty
 * sequence when the endpoint returns nothing. The tracking history is sorted by time before it is
 * returned.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Aplicacao.Geral;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Contratos.Aplicacao;
using Dominio.EditorLinhas.ObjetoValor;
using InfraEstrutura.Geral;

#endregion

namespace Dominio.EditorLinhas.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class EditorLinhasConsultaServico : IEditorLinhasConsultaServico
    {
        private readonly IClienteGenerico _client;

        private readonly IEditorLinhasConsultaServico _servicoCache;

        #region Construtores

        public EditorLinhasConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;

            // Passing this makes the two objects call each other: CarregarLinhaPorCodigo goes to
            // the cache service, and the cache service answers its pass-through queries by calling
            // back here.
            _servicoCache = new EditorLinhasConsultaServicoCache(client, cache, this);

            #region Gestão de Linhas

            // Mapper.CreateMap registers into AutoMapper's static configuration, so these maps are
            // shared process-wide, including the Linha map that EditorLinhasComandoServico also
            // registers.
            Mapper.CreateMap<Linha, LinhaOV>();

            Mapper.CreateMap<Empresa, EmpresaOV>();

            Mapper.CreateMap<LinhaEnlace, LinhaEnlaceOV>();

            Mapper.CreateMap<RastreamentoHistorico, HistoricoDE>();

            Mapper.CreateMap<LinhaEnlace, LinhaEnlaceOV>();

            #endregion

        }

        #endregion

        /// <summary>
        /// The cache service's Dispose only drops its references, so the shared client is disposed
        /// once, here.
        /// </summary>
        public void Dispose()
        {
            _client.Dispose();
            _servicoCache.Dispose();
        }

        #region Gestão de Linhas

        /// <summary>
        /// Sends codigoEmpresa as a query value and maps each Linha to LinhaOV; a null or empty
        /// list both give null.
        /// </summary>
        public IEnumerable<LinhaOV> CarregarLinhas(int codigoEmpresa)
        {
            var queryGet = new Dictionary<string, string>();
            queryGet["codigoEmpresa"] = codigoEmpresa.ToString();

            var results = _client.GetListaObjeto<Linha>(
                "EditorLinhas/Consulta/CarregarLinhas", queryGet);

            if (results != null && results.Count() > 0)
            {
                return results.MapearListaPara<LinhaOV>();
            }

            else
                return null;
        }

        /// <summary>
        /// The cache service queries the endpoint by specification and stores the result in ICache
        /// before returning it.
        /// </summary>
        public LinhaOV CarregarLinhaPorCodigo(int codigoEmpresa, int codigoLinha)
        {
            return _servicoCache.CarregarLinhaPorCodigo(codigoEmpresa, codigoLinha);
        }

        /// <summary>
        /// Sends an empty query and returns the list as FormaOV without any mapping; a null or
        /// empty list gives null.
        /// </summary>
        public IEnumerable<FormaOV> CarregarEntidades()
        {
            var queryGet = new Dictionary<string, string>();

            var results = _client.GetListaObjeto<FormaOV>(
                "EditorLinhas/Consulta/CarregarEntidades", queryGet);

            if (results != null && results.Count() > 0)
            {
                return results;
            }

            else
                return null;
        }

        /// <summary>
        /// Returns the company's TerminalOV rows as received, or null when there are none.
        /// </summary>
        public IEnumerable<TerminalOV> CarregarTerminais(int codigoEmpresa)
        {
            var queryGet = new Dictionary<string, string>();
            queryGet["codigoEmpresa"] = codigoEmpresa.ToString();

            var results = _client.GetListaObjeto<TerminalOV>("EditorLinhas/Consulta/CarregarTerminais", queryGet);

            if (results != null && results.Count() > 0)
            {
                return results;
            }
            else
                return null;
        }

        public TerminalOV CarregarTerminais(int codigoEmpresa, int codigoLinha)
        {
            return null;
        }

        /// <summary>
        /// Maps each LinhaEnlace one at a time into the list. The list is returned only when the
        /// endpoint gives at least one enlace; otherwise the result is null.
        /// </summary>
        public List<LinhaEnlaceOV> CarregarLinhaEnlacePorCodigoLinha(int codigoLinha)
        {
            List<LinhaEnlaceOV> linhasEnlaces = new List<LinhaEnlaceOV>();

            //Enlaces da Linha
            var queryGet = new Dictionary<string, string>();
            queryGet["codigoLinha"] = codigoLinha.ToString();

            var resultLinhaEnlace = _client.GetListaObjeto<LinhaEnlace>("EditorLinhas/Consulta/CarregarEnlaces", queryGet);
            if (resultLinhaEnlace != null && resultLinhaEnlace.Count() > 0)
            {
                foreach (LinhaEnlace linhaEnlace in resultLinhaEnlace)
                {
                    linhasEnlaces.Add(linhaEnlace.MapearPara<LinhaEnlaceOV>());
                }

                return linhasEnlaces;
            }

            return null;
        }

        #endregion

        #region Parâmetros de Logística

        /// <summary>
        /// Loads a single Empresa and maps it to EmpresaOV; a null answer gives null.
        /// </summary>
        public EmpresaOV CarregarParametrosEmpresa(int codigoEmpresa)
        {
            var query = new Dictionary<string, string>();
            query["codigoEmpresa"] = codigoEmpresa.ToString();

            var empresa = _client.GetObject<Empresa>("EditorLinhas/Consulta/CarregarParametrosEmpresa", query);

            if (empresa != null)
            {
                return empresa.MapearPara<EmpresaOV>();
            }

            return null;
        }

        #endregion        

        #region Rastreamento de Linhas

        public IEnumerable<HistoricoDE> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var query = new Dictionary<string, string>();
            query.Add("codigoVeiculo", codigoVeiculo.ToString());
            // Both dates are converted to UTC and sent in the universal sortable format, which
            // ends in Z. ToUniversalTime treats a DateTime of unspecified kind as local time.
            query.Add("dataInicio", $"{dataInicio.ToUniversalTime():u}");
            query.Add("dataFim", $"{dataFim.ToUniversalTime():u}");
            var response = _client.GetListaObjeto<RastreamentoHistorico>(
                "EditorLinhas/Consulta/CarregarHistoricoContextoFcv", query);

            var result = response.MapearListaPara<HistoricoDE>();

            // Sorts by DataHora in ascending order, whatever order the endpoint used. OrderBy is
            // deferred, so the sort runs each time the result is enumerated.
            return result.OrderBy(rh => rh.DataHora);
        }

        /// <summary>
        /// Returns the point rows as received, or null for a null or empty list.
        /// </summary>
        public IEnumerable<PontoOnibusCoordenadasOV> CarregarPontos(int codigoEmpresa, int codigoLinha)
        {
            var query = new Dictionary<string, string>();
            query.Add("codigoEmpresa", codigoEmpresa.ToString());
            query.Add("codigoLinha", codigoLinha.ToString());

            var result = _client.GetListaObjeto<PontoOnibusCoordenadasOV>("EditorLinhas/Consulta/CarregarPontos", query);

            if (result != null && result.Count() > 0)
            {
                return result;
            }
            else
            {
                return null;
            }
        }

        #endregion
    }
}
