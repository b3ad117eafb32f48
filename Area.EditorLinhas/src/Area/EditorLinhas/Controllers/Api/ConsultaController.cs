/*
 * Exposes the line editor's read queries as Web API GET actions whose parameters bind from the
 * query string. Each forwards them to the injected query data service and returns its result; only
 * the lookup of a line by code adds OData handling.
 */
namespace Area.EditorLinhas.Controllers.Api
{
    #region Bibliotecas

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;
    using System.Web.Http.OData;
    using System.Web.Http.OData.Query;
    using Contexto.EditorLinhas.Entidades;
    using Dominio.EditorLinhas.Contratos.Dados;
    using Dominio.EditorLinhas.ObjetoValor;
    #endregion

    public class ConsultaController : ApiController
    {
        private readonly IEditorLinhasConsultaServicoDados _servicoDados;

        public ConsultaController(IEditorLinhasConsultaServicoDados servicoDados)
        {
            _servicoDados = servicoDados;
        }

        [HttpGet]
        [ActionName("CarregarLinhas")]
        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            return _servicoDados.CarregarLinhas(codigoEmpresa);
        }

        /// <summary>
        /// EnableQuery applies the caller's OData options ($filter, $select and the like) to the
        /// returned sequence, while the same options also reach the service through the
        /// ODataQueryOptions parameter.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarLinhaPorCodigo")]
        [EnableQuery]
        public IQueryable<Linha> CarregarLinhaPorCodigo(ODataQueryOptions queryOptions)
        {
            IEnumerable<Linha> retorno = _servicoDados.CarregarLinhaPorCodigo(queryOptions);
            // AsQueryable lets the service's enumerable be returned as IQueryable, which is the
            // form EnableQuery works on.
            return retorno.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarTerminais")]
        public IEnumerable<TerminalCoordenadas> CarregarTerminais(int codigoEmpresa)
        {
            return _servicoDados.CarregarTerminais(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarPontos")]
        public IEnumerable<PontoOnibusCoordenadasOV> CarregarPontos(int codigoEmpresa, int codigoLinha)
        {
            return _servicoDados.CarregarPontos(codigoEmpresa, codigoLinha);
        }

        [HttpGet]
        [ActionName("CarregarEnlaces")]
        public IEnumerable<LinhaEnlace> CarregarEnlaces(int codigoLinha)
        {
            return _servicoDados.CarregarEnlaces(codigoLinha);
        }

        [HttpGet]
        [ActionName("CarregarParametrosEmpresa")]
        public Empresa CarregarParametrosEmpresa(int codigoEmpresa)
        {
            return _servicoDados.CarregarParametrosEmpresa(codigoEmpresa);
        }
        /// <summary>
        /// Both dates bind from the query string, so the caller must send dataInicio and dataFim in
        /// a form the model binder can parse as DateTime.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarHistoricoContextoFcv")]
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servicoDados.CarregarHistoricoContextoFcv(codigoVeiculo, dataInicio, dataFim);
        }

    }
}
