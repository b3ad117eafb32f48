/*
 * Reads vehicle-related data for a query service through two paths: an entity service (_servicoBD)
 * driven by specifications, OData options or full loads, and a Dapper repository running SQL text
 * built by QueryDapper.Veiculos. For paged alarm codes, BuscarCodigosVeiculos picks one of four
 * private loaders by whether event codes were supplied and by sort direction. Each loader first
 * fetches two index key names, then builds the SQL and binds the same set of named parameters.
 * Pending-alarm totals are summed per vehicle in LINQ. Realized operations are fetched in parallel
 * batches when the code list is long, with a lock guarding the shared result list.
 */
#region Using bibliotecas

using Contexto.Veiculos.DB;
using Contexto.Veiculos.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Especificacao;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using InfraEstrutura.Dapper;

#endregion

namespace Dominio.Veiculos.Servicos.Dados
{
    public partial class VeiculosConsultaServicoDadosBD : IVeiculosConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Retorna a lista paginada ordenada crescente e decrescente da consulta de alarmes
        /// </summary>
        private List<int> BuscarCodigosVeiculos(List<string> alarmes, int codigoVeiculo, List<int> operacoes, List<string> status, DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, bool ordenacaoDecrescente, bool usarGMT, int nivelAcesso)
        {
            // A null or empty alarm list means no event filter. In that case the loaders without
            // "PorEventos" run, and the query builder receives null for the event codes. For
            // example, alarmes ["X"] with ordenacaoDecrescente true goes to
            // CarregarCodigosAlarmesOrdenacaoDecrescentePorEventos.
            if (alarmes != null && alarmes.Count > 0)
            {
                return ordenacaoDecrescente ? CarregarCodigosAlarmesOrdenacaoDecrescentePorEventos(codigoVeiculo, operacoes, alarmes, status, dataHora, timezoneSelecionado, maiorQue, first, skip, usarGMT, nivelAcesso)
                    : CarregarCodigosAlarmesOrdenacaoAscendentePorEventos(codigoVeiculo, operacoes, alarmes, status, dataHora, timezoneSelecionado, maiorQue, first, skip, usarGMT, nivelAcesso);
            }
            return ordenacaoDecrescente ? CarregarCodigosAlarmesOrdenacaoDecrescente(codigoVeiculo, operacoes, status, dataHora, timezoneSelecionado, maiorQue, first, skip, usarGMT, nivelAcesso)
                : CarregarCodigosAlarmesOrdenacaoAscendente(codigoVeiculo, operacoes, status, dataHora, timezoneSelecionado, maiorQue, first, skip, usarGMT, nivelAcesso);
        }

        public IEnumerable<Forma> ConsultarFormasComCoordenadas(ODataQueryOptions queryOptions)
        {
            // The caller's OData options are passed straight through, together with the
            // Coordenadas selector for each Forma.
            return _servicoBD.CarregarPorODataQuery<Forma>(queryOptions
                , f => f.Coordenadas);
        }

        public IEnumerable<Referencia> CarregarMotoristas()
        {
            // Both sets come from CarregarTodos, and the join below pairs each reference with its
            // type by CodigoTipoReferencia = Codigo.
            var referencias = _servicoBD.CarregarTodos<Referencia>().AsQueryable();
            var referenciaTipo = _servicoBD.CarregarTodos<ReferenciaTipo>().AsQueryable();
            // Because this is an inner join, a reference whose type code matches no ReferenciaTipo
            // is dropped. Only rows whose type has Categoria 2 and whose ChaveEstrangeira is set
            // are kept, and ToList materializes them before returning.
            return referencias.Join(referenciaTipo, r => r.CodigoTipoReferencia, rt => rt.Codigo, (r, rt) => new { r, rt })
                .Where(x => x.rt.Categoria == 2 && x.r.ChaveEstrangeira != null)
                .Select(x => x.r).ToList();
        }

        public IEnumerable<VeiculoOperacaoRealizada> CarregarOperacoesVeiculos()
        {
            // Only the CodigoOperacaoRealizada of each summary row is used below. The summaries
            // themselves are discarded.
            var listaVeiculosOperacoesRealizadas = _servicoBD.CarregarTodos<VeiculosOperacaoRealResumo>().ToList();

            // With no summaries, no specification query runs and the caller gets an empty list
            // rather than null.
            if (listaVeiculosOperacoesRealizadas != null && listaVeiculosOperacoesRealizadas.Count > 0)
                return CarregarListaVeiculosOperacoesRealizadas(listaVeiculosOperacoesRealizadas.Select(x => x.CodigoOperacaoRealizada).ToList());

            return new List<VeiculoOperacaoRealizada>();
        }

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos()
        {
            // Keeps rows with Status "P" and a non-null TotalRastreamentoGeral, then groups them
            // by vehicle. The HasValue filter is what makes the .Value in the sum below safe.
            var query = _servicoBD.CarregarTodos<VeiculoAlarmeResumo>().AsQueryable()
                .Where(x => x.Status.Equals("P") && x.TotalRastreamentoGeral.HasValue)
                .GroupBy(x => x.CodigoVeiculo);
            
            // Per-vehicle sum. For example, vehicle 7 with pending totals 3 and 4 plus a row with
            // a null total yields 7, because the null row was filtered out above.
            var totaisPorVeiculo = query.Select(r => new { CodigoVeiculo = r.Key, TotalRastreamentoGeral = r.Sum(x => x.TotalRastreamentoGeral.Value) }).ToList();

            if (totaisPorVeiculo != null && totaisPorVeiculo.Count > 0)
                return totaisPorVeiculo.Select(r => new VeiculoAlarmeResumo
                {
                    CodigoVeiculo = r.CodigoVeiculo,
                    TotalRastreamentoGeral = r.TotalRastreamentoGeral
                }).ToList();

            return new List<VeiculoAlarmeResumo>();
        }

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos(List<int> codigosOperacoes)
        {
            // Same as the overload above, but only rows whose CodigoOperacao is in
            // codigosOperacoes count. An empty list matches nothing, so the result is an empty
            // list.
            var query = _servicoBD.CarregarTodos<VeiculoAlarmeResumo>().AsQueryable()
                .Where(x => x.Status.Equals("P") && 
                                        x.TotalRastreamentoGeral.HasValue &&
                                        codigosOperacoes.Contains(x.CodigoOperacao))
                .GroupBy(x => x.CodigoVeiculo);

            var totaisPorVeiculo = query.Select(r => new { CodigoVeiculo = r.Key, TotalRastreamentoGeral = r.Sum(x => x.TotalRastreamentoGeral.Value) }).ToList();

            if (totaisPorVeiculo != null && totaisPorVeiculo.Count > 0)
                return totaisPorVeiculo.Select(r => new VeiculoAlarmeResumo
                {
                    CodigoVeiculo = r.CodigoVeiculo,
                    TotalRastreamentoGeral = r.TotalRastreamentoGeral
                }).ToList();

            return new List<VeiculoAlarmeResumo>();
        }

        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            // Passing false builds the unfiltered variant of the query, so no parameters are
            // bound.
            var query = QueryDapper.Veiculos.CarregarVeiculosOperacoesAlarmesPendentes(false);
            return _repositoryDapper.GetList<OperacaoVeiculoAlarmePendentes>(query).ToList();
        }

        public IEnumerable<OperacaoVeiculoAlarmePendentes> RecalcularTotalAlarmesPendentesReprocessamento(List<int> veiculos)
        {
            // Passing true builds the variant that expects ListCodigoVeiculo, bound here to the
            // given vehicle codes.
            var query = QueryDapper.Veiculos.CarregarVeiculosOperacoesAlarmesPendentes(true);
            var parameters = new { ListCodigoVeiculo = veiculos };
            return _repositoryDapper.GetList<OperacaoVeiculoAlarmePendentes>(query, parameters).ToList();
        }


        public IEnumerable<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            var veiculos = _servicoBD.CarregarPorEspecificacoes(VeiculosEspecificacao.CarregarVeiculosPorCodigo(codigosVeiculos));

            // Select is deferred, so the projection to VeiculoManutencao runs only when the caller
            // enumerates the result.
            return veiculos.Select(v => new VeiculoManutencao { CodigoVeiculo = v.Codigo, Manutencao = v.Manutencao, Reserva = v.Reserva });
        }

        #region Metodos Privados

        private List<VeiculoOperacaoRealizada> CarregarListaVeiculosOperacoesRealizadas(
            List<int> codigosVeiculosOperacoesRealizadas)
        {
            var listaVeiculoOperacaoRealizada = new List<VeiculoOperacaoRealizada>();

            // At most 50 codes go into a single specification query. Longer lists are cut by
            // Partition(50), and each piece gets its own specification.
            if (codigosVeiculosOperacoesRealizadas.Count > 50)
            {
                var sync = new Object();
                // ForAll runs the delegate on several threads at once. As a result, the order of
                // rows in the final list follows completion order, not the order of the codes.
                codigosVeiculosOperacoesRealizadas.Partition(50).AsParallel().ForAll(delegate (List<int> lista)
                {
                    IEspecificacao<VeiculoOperacaoRealizada> especificacaoc = VeiculosEspecificacao
                        .CarregarVeiculosOperacoesRealizadas(lista);
                    // List<T> is not thread-safe, so AddRange is serialized by the lock. The query
                    // and its ToList also run inside the lock, so only building the specification
                    // overlaps across threads.
                    lock (sync)
                    {
                        listaVeiculoOperacaoRealizada.AddRange(_servicoBD.CarregarPorEspecificacoes(especificacaoc).ToList());
                    }
                });
            }
            else
            {
                // Short lists run as one query, and its result replaces the empty list created
                // above.
                var especificacao = VeiculosEspecificacao.CarregarVeiculosOperacoesRealizadas(codigosVeiculosOperacoesRealizadas);
                listaVeiculoOperacaoRealizada = _servicoBD.CarregarPorEspecificacoes(especificacao).ToList();
            }

            return listaVeiculoOperacaoRealizada;
        }

        #region Alarmes

        private List<int> CarregarCodigosAlarmesOrdenacaoDecrescente(int codigoVeiculo, List<int> codigosOperacoes, List<string> status, DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, bool usarGMT, int nivelAcesso)
        {
            // Two extra round trips fetch index key names by table name. They are trimmed before
            // being embedded by the query builder. If the lookup returns null, Trim throws a
            // NullReferenceException.
            var pkTipoUsuario = _repositoryDapper.GetOne<string>(QueryDapper.Veiculos.GetIndexPK("TIPOS_USUARIOS")).Trim();
            var pkAlarmeEvento = _repositoryDapper.GetOne<string>(QueryDapper.Veiculos.GetIndexPK("ALARMES_EVENTOS")).Trim();
            // The date variant is chosen only when both dataHora and maiorQue are set. A null
            // timezoneSelecionado becomes an empty string through ToString. The third argument of
            // CarregarCodigosAlarmes is true when status lacks "P": ["R"] gives true, while
            // ["P","R"] gives false. Here false is passed where the ascending loader passes true.
            var queryAlarmes = dataHora.HasValue && maiorQue.HasValue
                ? QueryDapper.Veiculos.CarregarCodigosAlarmesPorData(codigosOperacoes, status, maiorQue.Value, dataHora.Value, timezoneSelecionado.ToString(), usarGMT, false, pkTipoUsuario, pkAlarmeEvento, null)
                : QueryDapper.Veiculos.CarregarCodigosAlarmes(codigosOperacoes, status, !status.Contains("P"), false, pkTipoUsuario, pkAlarmeEvento, null);

            // The anonymous-object property names must match the parameter names in the generated
            // SQL: first is bound as Take and skip as Skip. DataHora is bound even when the
            // non-date query was chosen.
            var parameters = new { CodigoVeiculo = codigoVeiculo, DataHora = dataHora, Take = first, Skip = skip, ListCodigoOperacoes = codigosOperacoes, ListStatus = status, NivelAcesso = nivelAcesso };
            return _repositoryDapper.GetList<int>(queryAlarmes, parameters).ToList();
        }

        private List<int> CarregarCodigosAlarmesOrdenacaoAscendente(int codigoVeiculo, List<int> codigosOperacoes, List<string> status, DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, bool usarGMT, int nivelAcesso)
        {
            var pkTipoUsuario = _repositoryDapper.GetOne<string>(QueryDapper.Veiculos.GetIndexPK("TIPOS_USUARIOS")).Trim();
            var pkAlarmeEvento = _repositoryDapper.GetOne<string>(QueryDapper.Veiculos.GetIndexPK("ALARMES_EVENTOS")).Trim();
            // Identical to the descending loader except that true is passed in the position where
            // that loader passes false.
            var queryAlarmes = dataHora.HasValue && maiorQue.HasValue
                ? QueryDapper.Veiculos.CarregarCodigosAlarmesPorData(codigosOperacoes, status, maiorQue.Value, dataHora.Value, timezoneSelecionado.ToString(), usarGMT, true, pkTipoUsuario, pkAlarmeEvento, null)
                : QueryDapper.Veiculos.CarregarCodigosAlarmes(codigosOperacoes, status, !status.Contains("P"), true, pkTipoUsuario, pkAlarmeEvento, null);

            var parameters = new { CodigoVeiculo = codigoVeiculo, DataHora = dataHora, Take = first, Skip = skip, ListCodigoOperacoes = codigosOperacoes, ListStatus = status, NivelAcesso = nivelAcesso };
            return _repositoryDapper.GetList<int>(queryAlarmes, parameters).ToList();
        }

        private List<int> CarregarCodigosAlarmesOrdenacaoDecrescentePorEventos(int codigoVeiculo, List<int> codigosOperacoes, List<string> codigosAlarmesEventos, List<string> status, DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, bool usarGMT, int nivelAcesso)
        {
            var pkTipoUsuario = _repositoryDapper.GetOne<string>(QueryDapper.Veiculos.GetIndexPK("TIPOS_USUARIOS")).Trim();
            var pkAlarmeEvento = _repositoryDapper.GetOne<string>(QueryDapper.Veiculos.GetIndexPK("ALARMES_EVENTOS")).Trim();
            // Unlike the loaders without events, the event codes are passed to the query builder.
            // They are also bound below as ListAlarmesEventos.
            var queryAlarmes = dataHora.HasValue && maiorQue.HasValue
                ? QueryDapper.Veiculos.CarregarCodigosAlarmesPorData(codigosOperacoes, status, maiorQue.Value, dataHora.Value, timezoneSelecionado.ToString(), usarGMT, false, pkTipoUsuario, pkAlarmeEvento, codigosAlarmesEventos)
                : QueryDapper.Veiculos.CarregarCodigosAlarmes(codigosOperacoes, status, !status.Contains("P"), false, pkTipoUsuario, pkAlarmeEvento, codigosAlarmesEventos);

            var parameters = new { CodigoVeiculo = codigoVeiculo, DataHora = dataHora, Take = first, Skip = skip, ListCodigoOperacoes = codigosOperacoes, ListStatus = status, ListAlarmesEventos = codigosAlarmesEventos, NivelAcesso = nivelAcesso };

            return _repositoryDapper.GetList<int>(queryAlarmes, parameters).ToList();
        }

        private List<int> CarregarCodigosAlarmesOrdenacaoAscendentePorEventos(int codigoVeiculo, List<int> codigosOperacoes, List<string> codigosAlarmesEventos, List<string> status, DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, bool usarGMT, int nivelAcesso)
        {
            var pkTipoUsuario = _repositoryDapper.GetOne<string>(QueryDapper.Veiculos.GetIndexPK("TIPOS_USUARIOS")).Trim();
            var pkAlarmeEvento = _repositoryDapper.GetOne<string>(QueryDapper.Veiculos.GetIndexPK("ALARMES_EVENTOS")).Trim();
            // Identical to the descending event loader except for the true flag passed to the
            // query builder.
            var queryAlarmes = dataHora.HasValue && maiorQue.HasValue
                ? QueryDapper.Veiculos.CarregarCodigosAlarmesPorData(codigosOperacoes, status, maiorQue.Value, dataHora.Value, timezoneSelecionado.ToString(), usarGMT, true, pkTipoUsuario, pkAlarmeEvento, codigosAlarmesEventos)
                : QueryDapper.Veiculos.CarregarCodigosAlarmes(codigosOperacoes, status, !status.Contains("P"), true, pkTipoUsuario, pkAlarmeEvento, codigosAlarmesEventos);

            var parameters = new { CodigoVeiculo = codigoVeiculo, DataHora = dataHora, Take = first, Skip = skip, ListCodigoOperacoes = codigosOperacoes, ListStatus = status, ListAlarmesEventos = codigosAlarmesEventos, NivelAcesso = nivelAcesso };
            return _repositoryDapper.GetList<int>(queryAlarmes, parameters).ToList();
        }

        #endregion

        #region Sons

        public IEnumerable<AlarmeEventoSom> CarregarSonsAlarmes()
        {
            // All sound records are returned from CarregarTodos as is, with no filter and no
            // ToList.
            return _servicoBD.CarregarTodos<AlarmeEventoSom>();
        }

        #endregion


        #endregion
    }
}
