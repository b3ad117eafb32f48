/*
 * Implements the same query contract as EditorLinhasConsultaServico, but only
 * CarregarLinhaPorCodigo and the company-and-line CarregarTerminais do their own work; the rest
 * are forwarded to the wrapped service. CarregarLinhaPorCodigo queries the endpoint by
 * specification and keeps the first mapped LinhaOV. It writes that line to ICache under the
 * GerarChaveCache key that the command service refreshes after saves. The terminal lookup combines
 * that line with the company's terminal rows to pick one terminal and attach its ordered
 * coordinates.
 */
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
    public class EditorLinhasConsultaServicoCache : IEditorLinhasConsultaServico
    {
        private ICache _cache;
        private IClienteGenerico _client;
        private readonly IEditorLinhasConsultaServico _servico;

        /// <summary>
        /// As consultas que não guardam nada em cache vão ao serviço de aplicação que criou este cache.
        /// </summary>
        public EditorLinhasConsultaServicoCache(IClienteGenerico client, ICache cache, IEditorLinhasConsultaServico servico) : this(client, cache)
        {
            _servico = servico;
        }

        /// <summary>
        /// This constructor leaves _servico null, so the forwarding methods and the terminal lookup
        /// need the three-argument constructor.
        /// </summary>
        public EditorLinhasConsultaServicoCache(IClienteGenerico client, ICache cache)
        {
            _cache = cache;
            _client = client;
        }

        public LinhaOV CarregarLinhaPorCodigo(int codigoEmpresa, int codigoLinha)
        {
            // GetQuery sends the satisfied specification. This call reads nothing from ICache and
            // always queries the endpoint before storing the result.
            var specification =
                EditorLinhasEspecificacao.CarregarLinhaPorCodigoLinha(codigoEmpresa, codigoLinha).Satisfeita();

            var response = _client.GetQuery<Linha>("EditorLinhas/Consulta/CarregarLinhaPorCodigo", specification);
            if (response != null && response.Count() > 0)
            {
                // Only the first mapped line is kept when the query returns several, and it
                // overwrites any entry cached under the same key. A null or empty response returns
                // null and leaves the cache as it was.
                var linha = response.MapearListaPara<LinhaOV>().FirstOrDefault();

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
            return _servico.CarregarLinhas(codigoEmpresa);
        }

        public IEnumerable<TerminalOV> CarregarTerminais(int codigoEmpresa)
        {
            return _servico.CarregarTerminais(codigoEmpresa);
        }

        /// <summary>
        /// The first terminal of the line (its entities in code order) among the company's
        /// terminals, with that terminal's points in sequence order.
        /// </summary>
        public TerminalOV CarregarTerminais(int codigoEmpresa, int codigoLinha)
        {
            // Both loads run before the checks, so the line is fetched and cached even when the
            // terminal list comes back null. A missing line, a line without LinhasEntidades or a
            // missing terminal list gives null.
            var linha = CarregarLinhaPorCodigo(codigoEmpresa, codigoLinha);
            var terminais = CarregarTerminais(codigoEmpresa);
            if (linha == null || linha.LinhasEntidades == null || terminais == null)
                return null;

            // Entities are tried in ascending Codigo, skipping any whose Apagado is not "F", and
            // each is matched to the first terminal row with its CodigoGrupoEntidade. Example:
            // entity 3 (group 10, Apagado "T"), entity 5 (group 20) and entity 7 (group 30), with
            // rows for groups 20 and 30. Entity 3 is skipped, entity 5 matches the first group-20
            // row, and entity 7 is never checked.
            var terminal = linha.LinhasEntidades
                .Where(e => e.Apagado == "F")
                .OrderBy(e => e.Codigo)
                .Select(e => terminais.FirstOrDefault(t => t.CodigoGrupoEntidade == e.CodigoGrupoEntidade))
                .FirstOrDefault(t => t != null);
            if (terminal == null)
                return null;

            // The points are all rows that share the chosen row's Codigo and have both
            // coordinates, ordered by Sequencia. A null Sequencia sorts first and is stored as 0,
            // so rows with Sequencia 2, null and 1 give coordinates with sequences 0, 1 and 2.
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
            return _servico.CarregarPontos(codigoEmpresa, codigoLinha);
        }

        public List<LinhaEnlaceOV> CarregarLinhaEnlacePorCodigoLinha(int codigoLinha)
        {
            return _servico.CarregarLinhaEnlacePorCodigoLinha(codigoLinha);
        }

        public EmpresaOV CarregarParametrosEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarParametrosEmpresa(codigoEmpresa);
        }

        public IEnumerable<HistoricoDE> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarHistoricoContextoFcv(codigoVeiculo, dataInicio, dataFim);
        }

        /// <summary>
        /// Releases its references; the client it was given is disposed by its owner.
        /// </summary>
        public void Dispose()
        {
            _cache = null;
            _client = null;
        }
    }
}
