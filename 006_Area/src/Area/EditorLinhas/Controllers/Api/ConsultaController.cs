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
            var retorno = _servicoDados.CarregarLinhas(codigoEmpresa);
            return retorno;
        }

        [HttpGet]
        [ActionName("CarregarLinhaPorCodigo")]
        [EnableQuery]
        public IQueryable<Linha> CarregarLinhaPorCodigo(ODataQueryOptions queryOptions)
        {
            IEnumerable<Linha> retorno = _servicoDados.CarregarLinhaPorCodigo(queryOptions);
            return retorno.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarTerminais")]
        public IEnumerable<TerminalCoordenadas> CarregarTerminais(int codigoEmpresa)
        {
            var retorno = _servicoDados.CarregarTerminais(codigoEmpresa);
            return retorno;
        }

        [HttpGet]
        [ActionName("CarregarPontos")]
        public IEnumerable<PontoOnibusCoordenadasOV> CarregarPontos(int codigoEmpresa, int codigoLinha)
        {
            var retorno = _servicoDados.CarregarPontos(codigoEmpresa, codigoLinha);
            return retorno;
        }

        [HttpGet]
        [ActionName("CarregarEnlaces")]
        public IEnumerable<LinhaEnlace> CarregarEnlaces(int codigoLinha)
        {
            var retorno = _servicoDados.CarregarEnlaces(codigoLinha);
            return retorno;
        }

        [HttpGet]
        [ActionName("CarregarParametrosEmpresa")]
        public Empresa CarregarParametrosEmpresa(int codigoEmpresa)
        {
            var retorno = _servicoDados.CarregarParametrosEmpresa(codigoEmpresa);
            return retorno;
        }
        [HttpGet]
        [ActionName("CarregarHistoricoContextoFcv")]
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var retorno = _servicoDados.CarregarHistoricoContextoFcv(codigoVeiculo, dataInicio, dataFim);
            return retorno;
        }

    }
}
