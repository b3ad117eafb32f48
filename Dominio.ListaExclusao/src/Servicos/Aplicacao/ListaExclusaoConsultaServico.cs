/*
 * Answers exclusion-list queries on the application side by calling Operacao/Consulta endpoints
 * through the generic client. CarregarFCVs fetches base Projeto entities and maps them into FCV
 * subtypes with AutoMapper's static Mapper; the line query returns entities as received. The cache
 * variant shares the client but throws NotSupportedException on both queries, so only its Dispose
 * is reached.
 */
using Dominio.ListaExclusao.Contratos.Aplicacao;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
using Dominio.ListaExclusao.ObjetoValor;
using Aplicacao.Geral;
using AutoMapper;
using System.Linq;
using System;

namespace Dominio.ListaExclusao.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class ListaExclusaoConsultaServico : IListaExclusaoConsultaServico
    {
        private readonly IClienteGenerico _client;
        private readonly IListaExclusaoConsultaServico _servicoCache;

        public ListaExclusaoConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            // Gets the same client instance; disposing that client stays with this class.
            _servicoCache = new ListaExclusaoConsultaServicoCache(client, cache); 
        }
        public void Dispose()
        {
            _client.Dispose();
            _servicoCache.Dispose();
        }

        public IEnumerable<ProjetoFCV> CarregarFCVs(int codigoEmpresa)
        {
            // The maps are registered on the static Mapper on every call, before MapearListaPara
            // runs, so the four listed base types can become their FCV subtypes.
            Mapper.CreateMap<Projeto, ProjetoFCV>();
            Mapper.CreateMap<ProjetoEnlace, ProjetoEnlaceFCV>();
            Mapper.CreateMap<ProjetoLinha, ProjetoLinhaFCV>();
            Mapper.CreateMap<ProjetoEnlaceExclusao, ProjetoListaExclusaoFCV>();

            var parametros = new Dictionary<string, string>();
            parametros["codigoEmpresa"] = codigoEmpresa.ToString();

            var lista = _client.GetListaObjeto<Projeto>("Operacao/Consulta/CarregarProjetosFCV", parametros);

            // A null or empty result returns null rather than an empty sequence, so callers must
            // test for null.
            if (lista != null && lista.Count() > 0)
            {
                return lista.MapearListaPara<ProjetoFCV>();
            }
            else
                return null;
        }

        public IEnumerable<ProjetoLinha> CarregarProjetoLinhasEnlacesComListaExclusaoEntidades(int codigoProjetoFCV)
        {
            var parametros = new Dictionary<string, string>();
            parametros["codigoProjetoFCV"] = codigoProjetoFCV.ToString();
            // No mapping or check is applied: whatever the client returns reaches the caller as it
            // is.
            return _client.GetListaObjeto<ProjetoLinha>("Operacao/Consulta/CarregarProjetoLinhaEnlaceComListaExclusaoEntidades", parametros);
        }
    }

    /// <summary>
    /// Holds the client and cache but answers no queries; both query methods throw
    /// NotSupportedException.
    /// </summary>
    public class ListaExclusaoConsultaServicoCache : IListaExclusaoConsultaServico
    {
        private ICache _cache;
        private IClienteGenerico _client;

        public ListaExclusaoConsultaServicoCache(IClienteGenerico client, ICache cache)
        {
            _cache = cache;
            _client = client;
        }

        public IEnumerable<ProjetoFCV> CarregarFCVs(int codigoEmpresa)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            // Releases its references; the client it was given is disposed by its owner.
            _cache = null;
            _client = null;
        }

        public IEnumerable<ProjetoLinha> CarregarProjetoLinhasEnlacesComListaExclusaoEntidades(int codigoProjetoFCV)
        {
            throw new NotSupportedException();
        }
    }
}
