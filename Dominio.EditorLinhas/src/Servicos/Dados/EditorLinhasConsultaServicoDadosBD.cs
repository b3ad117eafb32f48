/*
 * Answers line-editor read queries against the domain data service, mostly by filtering with
 * predicates from EditorLinhasEspecificacao. Several queries project only the needed columns and
 * then rebuild entities or value objects in memory. The link query fills each link's detours with
 * their ordered points through one extra query per detour. The stop query joins links, their
 * stops, shape groups, shapes and shape coordinates. Dispose disposes the shared data service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.OData;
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
    public partial class EditorLinhasConsultaServicoDadosBD : IEditorLinhasConsultaServicoDados, IDisposable
    {
        private readonly IConsultaEntidadesDominioServico<ContextoEditorLinhas> _servicoBD;

        public EditorLinhasConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoEditorLinhas> servicoBD) => this._servicoBD = servicoBD;

        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            // Filters by the specification's predicate and projects twelve columns into an
            // anonymous type. The ToList runs the query and brings back only those columns.
            var linhas = _servicoBD.CarregarTodos<Linha>().AsQueryable().Where(EditorLinhasEspecificacao.CarregarLinhas(codigoEmpresa).Satisfeita())
                .Select(r => new
                {
                    r.Codigo,
                    r.Apagado,
                    r.Identificador,
                    r.Descricao,
                    r.VigenciaDe,
                    r.VigenciaAte,
                    r.DataUltimaAlteracao,
                    r.Ativo,
                    r.CriarItinerarioAutomatico,
                    r.CriarPontoOnibusAutomatico,
                    r.HomologarPontoOnibusAutomatico,
                    r.AtivoANTT
                }).ToList();
            // Rebuilds Line objects from the projected rows, so every other property, including
            // navigations, keeps its default. The Select runs lazily over the in-memory list.
            return linhas.Select(r => new Linha()
            {
                Codigo = r.Codigo,
                Apagado = r.Apagado,
                Identificador = r.Identificador,
                Descricao = r.Descricao,
                VigenciaDe = r.VigenciaDe,
                VigenciaAte = r.VigenciaAte,
                DataUltimaAlteracao = r.DataUltimaAlteracao,
                Ativo = r.Ativo,
                CriarItinerarioAutomatico = r.CriarItinerarioAutomatico,
                CriarPontoOnibusAutomatico = r.CriarPontoOnibusAutomatico,
                HomologarPontoOnibusAutomatico = r.HomologarPontoOnibusAutomatico,
                AtivoANTT = r.AtivoANTT
            });
        }

        public IEnumerable<Linha> CarregarLinhaPorCodigo(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Linha>(queryOptions, t => t.LinhasEntidades, t => t.Rotogramas);
        }

        public IEnumerable<TerminalCoordenadas> CarregarTerminais(int codigoEmpresa)
        {
            // Distinct drops repeated TerminalCoordenadas according to that type's equality before
            // the list is materialised.
            return this._servicoBD.CarregarPorEspecificacoes(EditorLinhasEspecificacao.CarregarTerminais(codigoEmpresa)).Distinct().ToList();
        }

        public IEnumerable<TerminaisLinhas> CarregarTerminais(int codigoEmpresa, int codigoLinha)
        {
            return this._servicoBD.CarregarPorEspecificacoes(EditorLinhasEspecificacao.CarregarTerminais(codigoEmpresa, codigoLinha)).ToList();
        }

        public IEnumerable<LinhaEnlace> CarregarEnlaces(int codigoLinha)
        {
            var especificacao = EditorLinhasEspecificacao.CarregarEnlaces(codigoLinha);
            // Loads the exclusions, stops, itineraries and detours of each link together with the
            // link.
            var enlaces = this._servicoBD.CarregarPorEspecificacoes(especificacao, t => t.LinhasEnlacesExclusao, t => t.LinhasEnlacesPontosOnibus, t => t.LinhasEnlacesItinerarios, t => t.EnlacesDesvios);
            var lista = new List<LinhaEnlace>();
            foreach (var item in enlaces)
            {
                var desvios = new List<EnlaceDesvio>();
                // A link with a null detour collection leaves the loop with an empty list, so
                // callers never see null there.
                if (item.EnlacesDesvios != null)
                {
                    // Only detours with Apagado == "F" are kept; any others are removed from the
                    // link when the list is replaced below.
                    foreach (var desvio in item.EnlacesDesvios.Where(a => a.Apagado == "F"))
                    {
                        var espec = EditorLinhasEspecificacao.CarregarPontosPorDesvio(desvio.Codigo);
                        // One query per kept detour, so a link with 5 detours issues 5 extra point
                        // queries.
                        desvio.Pontos = this._servicoBD.CarregarPorEspecificacoes(espec).ToList();
                        if (desvio.Pontos != null)
                            desvio.Pontos = desvio.Pontos.OrderBy(d => d.Sequencia).ToList();
                        desvios.Add(desvio);
                    }
                }
                item.EnlacesDesvios = desvios;
                lista.Add(item);
            }
            return lista;
        }

        /// <summary>
        /// The stops of the line's links, one row per point of each stop's shape (reached through
        /// the group's shape in TAB_VERT_REP_FORMAS); a shape without points gives one row without
        /// coordinates.
        /// </summary>
        public IEnumerable<PontoOnibusCoordenadasOV> CarregarPontos(int codigoEmpresa, int codigoLinha)
        {
            // These queryables are only composed here; none of them runs until the ToList at the
            // end of the join.
            var enlaces = _servicoBD.CarregarTodos<LinhaEnlace>().AsQueryable().Where(EditorLinhasEspecificacao.CarregarEnlaces(codigoLinha).Satisfeita());
            var pontos = _servicoBD.CarregarTodos<LinhaEnlacePontoOnibus>().AsQueryable();
            var gruposFormas = _servicoBD.CarregarTodos<TabelaVerticalRepositorioForma>().AsQueryable().Where(g => g.Apagado == "F");
            // Only undeleted shapes of the requested company take part, so stops whose group has
            // no such shape drop out of the inner joins.
            var formas = _servicoBD.CarregarTodos<Forma>().AsQueryable().Where(f => f.Apagado == "F" && f.CodigoEmpresa == codigoEmpresa);
            var coordenadas = _servicoBD.CarregarTodos<FormaCoordenada>().AsQueryable();

            // Stops, groups and shapes are inner joins, while coordinates are a left join through
            // the grouped join and DefaultIfEmpty. A shape with 3 coordinates yields 3 rows that
            // share its code and description.
            var linhas = (from e in enlaces
                          join p in pontos on e.Codigo equals p.CodigoEnlace
                          join g in gruposFormas on p.CodigoGrupoEntidade equals g.CodigoGrupo
                          join f in formas on g.CodigoForma equals f.Codigo
                          join c in coordenadas on f.Codigo equals c.CodigoForma into coordenadasForma
                          from c in coordenadasForma.DefaultIfEmpty()
                          select new
                          {
                              f.Codigo,
                              p.CodigoEnlace,
                              p.CodigoGrupoEntidade,
                              Latitude = (double?)c.Latitude,
                              Longitude = (double?)c.Longitude,
                              Sequencia = (int?)c.Sequencia,
                              f.Descricao,
                              f.CentroLatitude,
                              f.CentroLongitude,
                              f.Raio,
                              p.Distancia,
                              p.DistanciaPercentual,
                              f.Tipo,
                              f.Cor
                          }).ToList();

            // Maps the materialised rows to value objects lazily over the in-memory list.
            return linhas.Select(r => new PontoOnibusCoordenadasOV()
            {
                Codigo = r.Codigo,
                CodigoEnlace = r.CodigoEnlace,
                CodigoGrupoEntidade = r.CodigoGrupoEntidade ?? 0,
                Latitude = r.Latitude,
                Longitude = r.Longitude,
                Sequencia = r.Sequencia,
                CodigoEmpresa = codigoEmpresa,
                Descricao = r.Descricao,
                CentroLatitude = r.CentroLatitude,
                CentroLongitude = r.CentroLongitude,
                Raio = r.Raio,
                Distancia = r.Distancia,
                DistanciaPercentual = r.DistanciaPercentual,
                Tipo = r.Tipo,
                Cor = r.Cor
            });
        }

        public Empresa CarregarParametrosEmpresa(int codigoEmpresa)
        {
            // Looks up the company directly by its key.
            return this._servicoBD.CarregarPorCodigo<Empresa>(codigoEmpresa);
        }

        public void Dispose() => _servicoBD.Dispose();

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var query = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();
            // Both ends of the date range are inclusive. The query is returned unexecuted, so it
            // runs when the caller enumerates it.
            return query.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora >= dataInicio && v.DataHora <= dataFim);
        }
    }
}
