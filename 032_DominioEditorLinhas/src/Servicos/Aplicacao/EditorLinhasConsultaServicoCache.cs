#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using Aplicacao.Geral;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Contratos.Aplicacao;
using Dominio.EditorLinhas.Enumeradores;
using Dominio.EditorLinhas.ObjetoValor;
using Dominio.EditorLinhas.Especificacao;
using InfraEstrutura.Geral;

#endregion

namespace Dominio.EditorLinhas.Servicos.Aplicacao
{
    /// <summary>
    /// Loads one line by code through a specification query and stores the mapped result in the
    /// cache.
    /// </summary>
    public class EditorLinhasConsultaServicoCache : IEditorLinhasConsultaServico
    {
        private ICache _cache;
        private IClienteGenerico _client;

        public EditorLinhasConsultaServicoCache(IClienteGenerico client, ICache cache)
        {
            _cache = cache;
            _client = client;
        }

        public LinhaOV CarregarLinhaPorCodigo(int codigoEmpresa, int codigoLinha)
        {
            var specification =
                EditorLinhasEspecificacao.CarregarLinhaPorCodigoLinha(codigoEmpresa, codigoLinha).Satisfeita();

            var response = _client.GetQuery<Linha>("EditorLinhas/Consulta/CarregarLinhaPorCodigo", specification);
            if (response != null && response.Count() > 0)
            {
                // Only the first match is kept if the query returns several.
                var linha = response.MapearListaPara<LinhaOV>().FirstOrDefault();

                // Keyed by the requested company and line codes, the same key form the command
                // service uses.
                _cache.Adicionar(GerarChaveCache.GestaoLinhasGerarChaveLinha(codigoEmpresa, codigoLinha), linha);

                return linha;
            }
            else
            {
                return null;
            }
        }

        public IEnumerable<LinhaOV> CarregarLinhas(int codigoEmpresa)
        {
            var query = new Dictionary<string, string>();
            query["codigoEmpresa"] = codigoEmpresa.ToString();

            var response = _client.GetListaObjeto<Linha>("EditorLinhas/Consulta/CarregarLinhas", query);
            if (response != null && response.Count() > 0)
                return response.MapearListaPara<LinhaOV>().ToList();
            else
                return null;
        }

        public IEnumerable<TerminalOV> CarregarTerminais(int codigoEmpresa)
        {
            var query = new Dictionary<string, string>();
            query["codigoEmpresa"] = codigoEmpresa.ToString();

            var response = _client.GetListaObjeto<TerminalOV>("EditorLinhas/Consulta/CarregarTerminais", query);
            if (response != null && response.Count() > 0)
                return response;
            else
                return null;
        }

        /// <summary>
        /// The first terminal of the line (its entities in code order) among the company's
        /// terminals, with that terminal's points in sequence order.
        /// </summary>
        public TerminalOV CarregarTerminais(int codigoEmpresa, int codigoLinha)
        {
            var linha = CarregarLinhaPorCodigo(codigoEmpresa, codigoLinha);
            var terminais = CarregarTerminais(codigoEmpresa);
            if (linha == null || linha.LinhasEntidades == null || terminais == null)
                return null;

            var terminal = linha.LinhasEntidades
                .Where(e => e.Apagado == "F")
                .OrderBy(e => e.Codigo)
                .Select(e => terminais.FirstOrDefault(t => t.CodigoGrupoEntidade == e.CodigoGrupoEntidade))
                .FirstOrDefault(t => t != null);
            if (terminal == null)
                return null;

            terminal.Coordenadas = terminais
                .Where(t => t.Codigo == terminal.Codigo && t.Latitude.HasValue && t.Longitude.HasValue)
                .OrderBy(t => t.Sequencia)
                .Select(t => new FormaCoordenadaOV
                {
                    CodigoForma = t.Codigo,
                    Latitude = t.Latitude.Value,
                    Longitude = t.Longitude.Value,
                    Sequencia = t.Sequencia ?? 0
                }).ToList();

            return terminal;
        }

        public IEnumerable<PontoOnibusCoordenadasOV> CarregarPontos(int codigoEmpresa, int codigoLinha)
        {
            var query = new Dictionary<string, string>();
            query["codigoEmpresa"] = codigoEmpresa.ToString();
            query["codigoLinha"] = codigoLinha.ToString();

            var response = _client.GetListaObjeto<PontoOnibusCoordenadasOV>("EditorLinhas/Consulta/CarregarPontos", query);
            if (response != null && response.Count() > 0)
                return response;
            else
                return null;
        }

        public List<LinhaEnlaceOV> CarregarLinhaEnlacePorCodigoLinha(int codigoLinha)
        {
            var query = new Dictionary<string, string>();
            query["codigoLinha"] = codigoLinha.ToString();

            var response = _client.GetListaObjeto<LinhaEnlace>("EditorLinhas/Consulta/CarregarEnlaces", query);
            if (response != null && response.Count() > 0)
                return response.MapearListaPara<LinhaEnlaceOV>().ToList();
            else
                return null;
        }

        public EmpresaOV CarregarParametrosEmpresa(int codigoEmpresa)
        {
            var query = new Dictionary<string, string>();
            query["codigoEmpresa"] = codigoEmpresa.ToString();

            var empresa = _client.GetObject<Empresa>("EditorLinhas/Consulta/CarregarParametrosEmpresa", query);
            if (empresa != null)
                return empresa.MapearPara<EmpresaOV>();
            else
                return null;
        }

        public IEnumerable<HistoricoDE> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var query = new Dictionary<string, string>();
            query["codigoVeiculo"] = codigoVeiculo.ToString();
            query["dataInicio"] = $"{dataInicio.ToUniversalTime():u}";
            query["dataFim"] = $"{dataFim.ToUniversalTime():u}";

            var response = _client.GetListaObjeto<RastreamentoHistorico>("EditorLinhas/Consulta/CarregarHistoricoContextoFcv", query);
            if (response != null)
                return response.MapearListaPara<HistoricoDE>().OrderBy(h => h.DataHora).ToList();
            else
                return null;
        }

        /// <summary>
        /// Disposes the client it was given, which its owner also disposes.
        /// </summary>
        public void Dispose()
        {
            _cache = null;
            _client.Dispose();
        }
    }
}
