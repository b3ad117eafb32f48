/*
 * Reads operational data for the trips called FCVs (line tables), their terminals, crews,
 * vehicles, alarms, links, shapes, tracking history and filter options, and serves it through the
 * IOperacaoConsultaServicoDados contract. The data comes by two paths. One is the injected entity
 * service over ContextoOperacao, used with specifications, OData options and LINQ queries over
 * CarregarTodos. The other is the injected Dapper repository, used for hand-written SQL and
 * multi-mapped rows. The constructor registers AutoMapper maps to the value objects that later
 * MapearListaPara calls convert to, and most methods are independent reads, while a few compose
 * others (the filter builders, the combined history loader, RemoverFcv over RemoverFcvsControle,
 * the Cortex request over FormatarResponseAPICortex). Several methods null out or attach
 * navigation properties on the returned entities, and RemoverFcvsControle deletes a row, so not
 * every call is read-only.
 */
using Aplicacao.Geral;
using AutoMapper;
using Contexto.Operacao.DB;
using Contexto.Operacao.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.Operacao.Especificacao;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Cortex;
using Dominio.Operacao.ObjetoValor.Cortex.Enum;
using Dominio.Operacao.Query;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web.Http.OData.Query;

namespace Dominio.Operacao.Servicos.Dados
{
    /// <summary>
    /// Keeps no state besides the two injected services, so every call goes back to the database;
    /// disposing the instance disposes the entity service and leaves the Dapper repository alone.
    /// </summary>
    public class OperacaoConsultaServicoDadosBD : Contratos.Dados.IOperacaoConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Entity query service over ContextoOperacao; Dispose(true) disposes it, and queries this
        /// class hands back unmaterialized depend on it staying alive until the caller enumerates
        /// them.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<ContextoOperacao> _servicoBD;
        /// <summary>
        /// Dapper repository for raw SQL text and multi-mapping; this class never disposes it.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        public OperacaoConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoOperacao> servicoBD, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _repositoryDapper = repositoryDapper;
            // The maps go to the static AutoMapper Mapper, so they are registered process-wide and
            // again on each construction; FcvOP, Fcv and the common Operacoes entity are the
            // target types of the MapearListaPara calls below.
            Mapper.CreateMap<Contexto.Operacao.Entidades.LinhaTabela, ObjetoValor.FcvOP>();
            Mapper.CreateMap<Contexto.Operacao.Entidades.LinhaTabela, ObjetoValor.Fcv>();
            Mapper.CreateMap<Contexto.Operacao.Entidades.LinhaTerminalPontoOnibus, ObjetoValor.PontoOnibusTR>();
            Mapper.CreateMap<Operacoes, Contexto.Comum.Entidades.Operacoes>();
        }

        public void Dispose()
        {
            // Dispose(true) releases the entity service, and SuppressFinalize stops the finalizer
            // from running later for an object already cleaned up.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The entity service is disposed only when called from Dispose; from the finalizer
            // (disposing false) it is left alone, since managed objects it refers to may already
            // have been finalized.
            if (disposing) _servicoBD.Dispose();
        }

        ~OperacaoConsultaServicoDadosBD()
        {
            // Runs only if Dispose was never called; with disposing false it releases nothing.
            Dispose(false);
        }

        public IEnumerable<Contexto.Operacao.Entidades.RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            // The specification picks the vehicle's history rows in the interval; the result is
            // sorted by DataHora ascending but not materialized here, so it runs when the caller
            // enumerates it.
            var especificacao = OperacaoDetalhesEspecificacao.CarregarHistoricoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);
            return _servicoBD.CarregarPorEspecificacoes(especificacao).OrderBy(rh => rh.DataHora);
        }

        public IEnumerable<Contexto.Operacao.Entidades.RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            // Takes the newest quantidade rows of the vehicle by descending DataHora, then puts
            // them back in ascending order. With rows at 10:00, 10:05, 10:10 and 10:15 and
            // quantidade 3, Take keeps 10:15, 10:10 and 10:05, and the result is 10:05, 10:10,
            // 10:15. The query stays deferred until enumerated.
            var rastreamentos = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();
            var rastreamento = rastreamentos.Where(v => v.CodigoVeiculo == codigoVeiculo).OrderByDescending(v => v.DataHora).Take(quantidade);
            return rastreamento.OrderBy(rh => rh.DataHora);
        }

        /// <summary>
        /// Picks up to numeroRegistros tracking rows on each side of an alarm, using the row code
        /// as the order of recording. It first looks quantidadeDias before and after the alarm.
        /// When no row at or before the alarm is found, it widens to twice that span. The chosen
        /// codes are then reloaded as full entities and sorted by time.
        /// </summary>
        public IEnumerable<Contexto.Operacao.Entidades.RastreamentoHistorico> CarregarHistoricoAlarmePorQuantidade(int codigoVeiculo, DateTime dataHoraAlarme, int quantidadeDias, int numeroRegistros)
        {
            var rastreamentos = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();
            // dt1 and dt2 are captured by the query lambdas; the first query has already run
            // through ToList before they are reassigned below, so the reassignment only affects
            // the second query.
            var dt1 = dataHoraAlarme.AddDays(-quantidadeDias);
            var dt2 = dataHoraAlarme.AddDays(quantidadeDias);
            // Only code, time and vehicle are projected and loaded, which keeps the first pass
            // light; full rows are fetched only for the final codes.
            var rastreamentosTemp = rastreamentos.Where(v => v.CodigoVeiculo == codigoVeiculo && (v.DataHora >= dt1 && v.DataHora <= dt2)).
                Select(rh => new
                {
                    Codigo = rh.Codigo,
                    DataHora = rh.DataHora,
                    CodigoVeiculo = rh.CodigoVeiculo
                }).ToList();

            // The anchor is the code of the last row in the list, in the order the list holds
            // them, whose time is at or before the alarm. LastOrDefault gives 0 when no such row
            // exists, and that 0 triggers the wider search below.
            var index =
                rastreamentosTemp.Where(v => v.DataHora.Value <= dataHoraAlarme && v.CodigoVeiculo == codigoVeiculo)
                    .Select(rh => rh.Codigo)
                    .LastOrDefault();

            if (index == 0)
            {
                // Doubles the window, so quantidadeDias 1 becomes two days on each side of the
                // alarm.
                dt1 = dataHoraAlarme.AddDays(-quantidadeDias * 2);
                dt2 = dataHoraAlarme.AddDays(quantidadeDias * 2);

                rastreamentosTemp = rastreamentos.Where(v => v.CodigoVeiculo == codigoVeiculo && (v.DataHora >= dt1 && v.DataHora <= dt2)).
                Select(rh => new
                {
                    Codigo = rh.Codigo,
                    DataHora = rh.DataHora,
                    CodigoVeiculo = rh.CodigoVeiculo
                }).ToList();
                // Last is used here instead of LastOrDefault, so if even the doubled window holds
                // no row at or before the alarm it throws InvalidOperationException.
                index =
                rastreamentosTemp.Where(v => v.DataHora.Value <= dataHoraAlarme && v.CodigoVeiculo == codigoVeiculo)
                        .Select(rh => rh.Codigo)
                        .Last();
            }

            // Before the anchor it takes up to numeroRegistros codes below it, nearest first;
            // after the anchor it takes up to numeroRegistros codes from the anchor upward, the
            // anchor included. With codes 5, 7, 9, 12 and 15 in the window, anchor 9 and
            // numeroRegistros 2, this gives 7 and 5 before and 9 and 12 after, so four rows come
            // back.
            var rastreamentosAntes = rastreamentosTemp.Where(v => v.Codigo < index).OrderByDescending(v => v.Codigo).Take(numeroRegistros).Select(v => v.Codigo).ToList();
            var rastreamentosDepois = rastreamentosTemp.Where(v => v.Codigo >= index).OrderBy(v => v.Codigo).Take(numeroRegistros).Select(v => v.Codigo).ToList();
            var listCod = rastreamentosAntes.Concat(rastreamentosDepois).ToList();

            // Contains on the in-memory code list is sent to the database as an IN test; the rows
            // are then sorted by DataHora in memory.
            var rastreamentosSelecionados = rastreamentos.Where(rh => listCod.Contains(rh.Codigo)).ToList();
            return rastreamentosSelecionados.OrderBy(rh => rh.DataHora);
        }

        /// <summary>
        /// Counts distinct FCVs of the date that have a realized end, CANCELADO 'F', a vehicle of
        /// the given company, and visibility to the user through VIEW_VEICULOS_USUARIO. A null or
        /// MinValue date falls back to the current moment, and only its day is used.
        /// </summary>
        public int QuantidadeLinhasFinalizadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            //// Verifica se a data de execução foi informada
            if ((dataExecucao == null) || (dataExecucao == DateTime.MinValue)) dataExecucao = DateTime.Now;

            // The values are formatted straight into the SQL text: {0} is the user, {1} the
            // company and {2} the date as yyyy-MM-dd, so the time part is dropped. DISTINCT keeps
            // an FCV with several vehicle rows from being counted more than once.
            var query = string.Format(@"SELECT COUNT (DISTINCT LT.CODIGO)
                        FROM LINHAS_TABELAS LT
                        JOIN LINHAS_TABELAS_VEICULOS LTV ON LT.CODIGO = LTV.CODIGO_LINHA_TABELA
                        JOIN VIEW_VEICULOS_USUARIO VVU ON LTV.CODIGO_VEICULO = VVU.CODIGO
                        JOIN VEICULOS V ON LTV.CODIGO_VEICULO = V.CODIGO
                        WHERE LT.DATA_HORA_FIM_REALIZADO IS NOT NULL
                          AND VVU.CODIGO_USUARIO = {0}
                          AND V.CODIGOEMPRESA = {1}
                          AND LT.DATA_EXECUCAO = '{2:yyyy-MM-dd}'
                          AND LT.CANCELADO = 'F'", codigoUsuario, codigoEmpresa, dataExecucao);

            // GetOne<int> reads the single COUNT value.
            return _repositoryDapper.GetOne<int>(query);
        }

        /// <summary>
        /// Counts distinct FCVs of the date with TROCA 'F' on vehicles of the company that the user
        /// sees; there is no test on realized end or cancellation here.
        /// </summary>
        public int QuantidadePlanejadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            //// Verifica se a data de execução foi informada
            if ((dataExecucao == null) || (dataExecucao == DateTime.MinValue)) dataExecucao = DateTime.Now;

            // The placeholder order differs from the other counters: {0} is the date, {1} the user
            // and {2} the company.
            var query = string.Format(@"SELECT COUNT (DISTINCT E.CODIGO)
                            FROM LINHAS_TABELAS E
			                INNER JOIN LINHAS_TABELAS_VEICULOS F ON E.CODIGO = F.CODIGO_LINHA_TABELA
			                INNER JOIN VIEW_VEICULOS_USUARIO H ON F.CODIGO_VEICULO = H.CODIGO
			                INNER JOIN VEICULOS  J ON F.CODIGO_VEICULO = J.CODIGO
			                WHERE E.DATA_EXECUCAO = '{0:yyyy-MM-dd}' AND E.TROCA = 'F' AND 
                                H.CODIGO_USUARIO = {1} AND J.CODIGOEMPRESA = {2}", dataExecucao, codigoUsuario, codigoEmpresa);

            return _repositoryDapper.GetOne<int>(query);
        }

        /// <summary>
        /// Counts distinct FCVs with TROCA 'T' for the date, user and company that have at least
        /// one row in LINHAS_TERMINAIS, since both branches of the UNION inner join that table.
        /// </summary>
        public int QuantidadeTrocasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            //// Verifica se a data de execução foi informada
            if ((dataExecucao == null) || (dataExecucao == DateTime.MinValue)) dataExecucao = DateTime.Now;

            // {0} and {4} are the date as yyyy-MM-dd, {1} and {5} the user, {2} and {6} the
            // company. {3} is the same date with its time, compared with HORA_PREVISTA_SAIDA. When
            // the date was defaulted, {3} is the current time, so the first branch keeps FCVs with
            // a terminal planned to leave by now, already activated and not finished.
            var query = string.Format(@"SELECT COUNT(DISTINCT CODIGO) FROM (
	                            SELECT DISTINCT L.CODIGO
	                            FROM LINHAS_TABELAS L
		                        INNER JOIN LINHAS_TABELAS_VEICULOS LTV ON L.CODIGO = LTV.CODIGO_LINHA_TABELA
	                            INNER JOIN VIEW_VEICULOS_USUARIO VEIUSU ON LTV.CODIGO_VEICULO = VEIUSU.CODIGO
	                            INNER JOIN VEICULOS VEICULO ON LTV.CODIGO_VEICULO = VEICULO.CODIGO
	                            INNER JOIN LINHAS_TERMINAIS LT ON L.CODIGO = LT.CODIGO_LINHAS_TABELAS
	                            WHERE L.DATA_EXECUCAO = '{0:yyyy-MM-dd}' AND VEIUSU.CODIGO_USUARIO = {1}
	                                AND VEICULO.CODIGOEMPRESA = {2} AND LT.HORA_PREVISTA_SAIDA <= '{3:yyyy-MM-dd HH:mm:ss}'
	                                AND L.DATA_HORA_ATIVACAO IS NOT NULL AND L.DATA_HORA_FIM_REALIZADO IS NULL
	                                AND L.TROCA ='T'
	                            UNION
	                            SELECT DISTINCT L.CODIGO
	                            FROM LINHAS_TABELAS L
	                            INNER JOIN LINHAS_TABELAS_VEICULOS LTV ON L.CODIGO = LTV.CODIGO_LINHA_TABELA
	                            INNER JOIN VIEW_VEICULOS_USUARIO VEIUSU ON LTV.CODIGO_VEICULO = VEIUSU.CODIGO
	                            INNER JOIN VEICULOS VEICULO ON LTV.CODIGO_VEICULO = VEICULO.CODIGO
	                            INNER JOIN LINHAS_TERMINAIS LT ON L.CODIGO = LT.CODIGO_LINHAS_TABELAS
	                            WHERE L.DATA_EXECUCAO = '{4:yyyy-MM-dd}' AND VEIUSU.CODIGO_USUARIO = {5}
	                                AND VEICULO.CODIGOEMPRESA = {6} AND L.TROCA ='T')", dataExecucao, codigoUsuario, codigoEmpresa, dataExecucao, dataExecucao, codigoUsuario, codigoEmpresa);

            // Returns the scalar count of the outer SELECT.
            return _repositoryDapper.GetOne<int>(query);
        }

        /// <summary>
        /// Returns one page of finished FCVs that match the user's screen filter, with their alarms
        /// attached, together with the total across all pages. The ordered codes come from
        /// PrimeiroCorteLinhasTabelasPorFiltroUsuario. A page of codes is cut from them, and only
        /// those FCVs are loaded with their terminals and vehicle rows.
        /// </summary>
        public ListaPaginada<Fcv> CarregarLinhasTabelasPorDataFinalizacao(FiltroUsuario filtro, int indice, int quantidade, int codigoEmpresa)
        {
            // All seven base sets are read without change tracking and composed as queries;
            // nothing is read until the operations list and the page of codes are materialized.
            var linhasTabelas = _servicoBD.CarregarTodos<LinhaTabela>().AsQueryable().AsNoTracking();
            var veiculosAlarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable().AsNoTracking();
            var linhasTerminaisBD = _servicoBD.CarregarTodos<LinhaTerminal>().AsQueryable().AsNoTracking();
            var linhasTabelasVeiculos = _servicoBD.CarregarTodos<LinhaTabelaVeiculo>().AsQueryable().AsNoTracking();
            var linhasMotoristas = _servicoBD.CarregarTodos<LinhaMotorista>().AsQueryable().AsNoTracking();
            var veiculosBD = _servicoBD.CarregarTodos<Veiculo>().AsQueryable().AsNoTracking();
            var veiculosUsuarioBD = _servicoBD.CarregarTodos<VeiculosUsuario>().AsQueryable().AsNoTracking();

            //// Carrega a lista de Operações habilitadas para o Usuário
            var operacoesPermitidas =
                veiculosUsuarioBD.Where(o => o.CodigoUsuario == filtro.CodigoUsuario)
                    .Select(o => o.CodigoOperacao)
                    .Distinct()
                    .ToList();

            //// Carrega do banco de dados os códigos dos registros de acordo com os filtros informador na tela
            var codigosTerminais = OperacaoDetalhesEspecificacao.PrimeiroCorteLinhasTabelasPorFiltroUsuario(
                filtro,
                linhasTabelas,
                veiculosAlarmes,
                linhasTerminaisBD,
                linhasTabelasVeiculos,
                linhasMotoristas,
                veiculosUsuarioBD,
                veiculosBD,
                codigoEmpresa);

            var listaFcv = new List<ObjetoValor.Fcv>();

            // The total counts every code the filter found before paging, so the caller can size
            // its pager.
            var quantidadeTotal = codigosTerminais.Count();

            // indice is a zero-based page number: with indice 2 and quantidade 20, Skip(40) drops
            // the first 40 codes and Take(20) keeps the 41st to the 60th.
            var itensFcv = codigosTerminais.Skip(indice * quantidade).Take(quantidade).ToList();

            ListaPaginada<ObjetoValor.Fcv> resposta;
            //// Busca os registro de FCV paginado de acordo com a quantidade informada na tela
            var espLinhasTabelas = OperacaoEspecificacao.CarregarFinalizadosPorCodigoLinhaTabela(itensFcv);
            // A null specification gives a page with no items but the same total.
            if (espLinhasTabelas != null)
            {
                // Loads the page's FCVs with Terminais and LinhasTabelasVeiculos and sorts them by
                // realized end time. The sort works within the page only, since the code order
                // above already fixed which FCVs are on the page.
                var lista = _servicoBD.CarregarPorEspecificacoes(espLinhasTabelas, lt => lt.Terminais, lt => lt.LinhasTabelasVeiculos).OrderBy(lt => lt.DataHoraFimRealizado).AsQueryable().ToList();

                //// Carrega os alarmes de acordo os Ids das fcvs e monta na propriedade VeiculosAlarmes da Fcv
                var alarmes = veiculosAlarmes.Where(va => va.CodigoLinha.HasValue &&
                            itensFcv.Contains(va.CodigoLinha.Value) &&
                            (!va.TerminalOcorrencia.CodigoOperacao.HasValue ||
                             va.TerminalOcorrencia.CodigoOperacao.Value == 0 ||
                             (va.TerminalOcorrencia.CodigoOperacao.HasValue &&
                              operacoesPermitidas.Contains(va.TerminalOcorrencia.CodigoOperacao.Value)))).Include(va => va.AlarmesEventos.TipoUsuario).Include(va => va.TerminalOcorrencia);


                // Convert.ToBoolean gives false when the setting is absent and throws
                // FormatException for text other than true or false in any letter case. With true,
                // the alarm query runs once and the list is split per FCV in parallel; each FCV
                // gets its own list, so the parallel writes touch different objects. With false,
                // the deferred alarm query is filtered and run once per FCV. Either way, only
                // alarms whose CodigoLinha is a page code and whose operation passes the allowed
                // check are kept.
                var clienteBus = Convert.ToBoolean(ConfigurationManager.AppSettings["ClienteBus"]);

                if (clienteBus)
                {
                    var listaAlarmes = alarmes.ToList();
                    lista.AsParallel().ForAll(lt => lt.VeiculosAlarmes = listaAlarmes.Where(va => va.CodigoLinha.Value == lt.Codigo).ToList());
                }
                else
                    lista.ForEach(lt => lt.VeiculosAlarmes = alarmes.Where(va => va.CodigoLinha.Value == lt.Codigo).ToList());

                // When the filter carries lines, each FCV's alarms are cut to those whose
                // occurrence terminal has no line or has a line in filtro.LinhasUsuario; a null or
                // empty list leaves the alarms as they are.
                if ((filtro.LinhasUsuario != null) && (filtro.LinhasUsuario.Any()))
                    lista.AsParallel().ForAll(lt => lt.VeiculosAlarmes = lt.VeiculosAlarmes.Where(va => (va.TerminalOcorrencia.CodigoLinha.HasValue == false) || (va.TerminalOcorrencia.CodigoLinha.HasValue && filtro.LinhasUsuario.Contains(va.TerminalOcorrencia.CodigoLinha.Value))).ToList());

                // The entities are converted by MapearListaPara; quantidadeTotal is the total
                // across pages, not the page size.
                resposta = new ListaPaginada<Fcv>(lista.MapearListaPara<Fcv>().ToList(), quantidadeTotal);
            }
            else
            {
                // listaFcv is never filled, so this branch returns an empty page with the overall
                // total.
                resposta = new ListaPaginada<Fcv>(listaFcv, quantidadeTotal);
            }
            return resposta;
        }

        public Contexto.Operacao.Entidades.ContadorAlarmes CarregarContadorAlarmesPorFcvEUsuario(int codigoFcv, int codigoUsuario)
        {
            // Hands the four base sets to CarregarContadoresDeAlarmes, which builds the counters
            // for the FCV as seen by the user; unlike the paged load, these sets are tracked.
            var linhasTabelas = _servicoBD.CarregarTodos<LinhaTabela>().AsQueryable();
            var veiculosAlarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable();
            var linhasTerminaisBD = _servicoBD.CarregarTodos<LinhaTerminal>().AsQueryable();
            var veiculosUsuarioBD = _servicoBD.CarregarTodos<VeiculosUsuario>().AsQueryable();
            //// Carrega do banco de dados os códigos dos registros de acordo com os filtros informador na tela
            return OperacaoDetalhesEspecificacao.CarregarContadoresDeAlarmes(linhasTabelas, veiculosAlarmes, linhasTerminaisBD, veiculosUsuarioBD, codigoFcv, codigoUsuario);
        }

        public IEnumerable<Dominio.Operacao.ObjetoValor.FcvOP> CarregarTodasFCVs()
        {
            // Reads every FcvOP row through the entity service; no filter or ordering is applied
            // here.
            return _servicoBD.CarregarTodos<ObjetoValor.FcvOP>();
        }

        public ObjetoValor.FcvOP CarregarFCV(int codigoFCV)
        {
            return _servicoBD.CarregarPorCodigo<ObjetoValor.FcvOP>(codigoFCV);
        }

        /// <summary>
        /// Returns the alarms of the given FCVs whose Status is not "D" and whose Estornado is "F".
        /// They are loaded without tracking and returned as a list, with VeiculoPrincipal and
        /// AlarmesEventos set to null on each, so the objects carry neither navigation.
        /// </summary>
        public IEnumerable<Contexto.Operacao.Entidades.VeiculoAlarme> CarregarAlarmesPorFCVs(List<int> codigoFCV)
        {
            var veiculoAlarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable().AsNoTracking();
            // codigoFCV.Contains becomes an IN test in SQL, and CodigoLinha.Value inside the
            // expression is translated to the column, so rows with a null CodigoLinha simply do
            // not match.
            var alarmes = veiculoAlarmes.Include(x => x.AlarmesEventos.TipoUsuario).Where(va => codigoFCV.Contains(va.CodigoLinha.Value) && va.Status != "D" && va.Estornado == "F").ToList();

            if (alarmes != null && alarmes.Any())
            {
                foreach (var a in alarmes)
                {
                    a.VeiculoPrincipal = null;
                    a.AlarmesEventos = null;
                }
            }

            return alarmes;
        }

        /// <summary>
        /// Uses the same filter for a single FCV, but returns the query unmaterialized. Count runs
        /// it once, the loop runs it again to clear the navigations, and each enumeration by the
        /// caller runs it once more.
        /// </summary>
        public IEnumerable<Contexto.Operacao.Entidades.VeiculoAlarme> CarregarAlarmesPorFCV(int codigoFCV)
        {
            var veiculoAlarmes = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable();
            var alarmes = veiculoAlarmes.Include(x => x.AlarmesEventos.TipoUsuario).Where(va => va.CodigoLinha.Value == codigoFCV && va.Status != "D" && va.Estornado == "F");

            if (alarmes != null && alarmes.Count() > 0)
            {
                foreach (var a in alarmes)
                {
                    a.VeiculoPrincipal = null;
                    a.AlarmesEventos = null;
                }
            }

            return alarmes;
        }

        /// <summary>
        /// codigosFCVs is passed to the specification as text; the rows are materialized first and
        /// then converted to FcvOP through MapearListaPara.
        /// </summary>
        public IEnumerable<Dominio.Operacao.ObjetoValor.FcvOP> CarregarConjuntoFCVs(string codigosFCVs)
        {
            var especificacao = OperacaoEspecificacao.CarregarConjuntoFCVs(codigosFCVs);
            var linhasTabelasBase = _servicoBD.CarregarPorEspecificacoes(especificacao);
            return linhasTabelasBase.ToList().MapearListaPara<ObjetoValor.FcvOP>();
        }

        /// <summary>
        /// Vehicles with a code in the list, loaded without tracking; VeiculosAlarmes is cleared on
        /// each, so the returned vehicles carry no alarm collection. An empty list matches no
        /// vehicle.
        /// </summary>
        public IEnumerable<Contexto.Operacao.Entidades.Veiculo> CarregarVeiculos(List<int> codigosVeiculo)
        {
            var veiculos = _servicoBD.CarregarTodos<Contexto.Operacao.Entidades.Veiculo>().AsQueryable().AsNoTracking().Where(x => codigosVeiculo.Contains(x.Codigo)).ToList();
            veiculos?.ForEach(veiculo => {
                if (veiculo != null)
                    veiculo.VeiculosAlarmes = null;
            });

            return veiculos;
        }

        public Contexto.Operacao.Entidades.Veiculo CarregarVeiculo(int codigoVeiculo)
        {
            // Takes the first vehicle the specification matches, or null, and clears its
            // VeiculosAlarmes when one is found.
            var especificacao = OperacaoEspecificacao.CarregarVeiculoPorCodigo(codigoVeiculo);
            var veiculo = _servicoBD.CarregarPorEspecificacoes(especificacao).FirstOrDefault();
            if (veiculo != null)
                veiculo.VeiculosAlarmes = null;

            return veiculo;
        }

        public IEnumerable<Contexto.Operacao.Entidades.Veiculo> CarregarTodosVeiculos(int codigoEmpresa)
        {
            var especificacao = OperacaoEspecificacao.VeiculosAtivos(codigoEmpresa);
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        public IEnumerable<Contexto.Operacao.Entidades.TipoVeiculo> CarregarTodosTiposVeiculos(int codigoEmpresa)
        {
            var especificacao = OperacaoEspecificacao.TiposVeiculosAtivos(codigoEmpresa);
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaEnlace> CarregarLinhasEnlacesPorCodigoLinha(int codigoLinha)
        {
            var especificacao = OperacaoEspecificacao.CarregarLinhasEnlacesPorCodigoLinha(codigoLinha);
            // ToList materializes the links before returning, unlike the vehicle and vehicle-type
            // loaders above.
            return _servicoBD.CarregarPorEspecificacoes(especificacao).ToList();
        }

        public IEnumerable<Contexto.Operacao.Entidades.ServicoEventos> CarregarServicosEventosSinoticoTerminais(int campoLinha, int campoServico)
        {
            var especificacao = OperacaoEspecificacao.CarregarServicosEventosSinoticoTerminaisPorCampoLinhaServico(campoLinha, campoServico);
            return _servicoBD.CarregarPorEspecificacoes(especificacao).ToList();
        }

        public IEnumerable<FcvOP> CarregarTodasFCVsAtivasInativas()
        {
            var especificacao = OperacaoEspecificacao.CarregarFcvsAtivasInativas();
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        /// <summary>
        /// first is the page size and skip the offset: first 50 with skip 100 returns the 101st to
        /// the 150th row in the order the specification yields.
        /// </summary>
        public IEnumerable<FcvOP> CarregarTodasFCVsAtivasInativas(int first, int skip)
        {
            var especificacao = OperacaoEspecificacao.CarregarFcvsAtivasInativas();
            return _servicoBD.CarregarPorEspecificacoes(especificacao).Skip(skip).Take(first);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Linha> CarregarLinhas(List<int> codigosLinha)
        {
            var especificacao = OperacaoEspecificacao.CarregarLinhas(codigosLinha);
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Operacoes> CarregarOperacoesPorCodigo(List<int> codigosOperacoes)
        {
            var especificacao = OperacaoEspecificacao.CarregarOperacoesPorCodigos(codigosOperacoes);
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaTerminalPontoOnibus> CarregarBatidasRFIDS(int codigoTerminal, int codigoPontoOnibus)
        {
            var especificacao = OperacaoEspecificacao.CarregarPontosPorCodigoTerminalEPontoOnibus(codigoTerminal, codigoPontoOnibus);
            // Includes each stop's RFIDs, so the reads come back together with the stop records.
            return _servicoBD.CarregarPorEspecificacoes(especificacao, t => t.RFIDs);
        }

        public IEnumerable<ObjetoValor.LinhaTerminalPontoOnibusOP> CarregarBatidasRFIDSPorFCV(int codigoPontoOnibus, int codigoFCV)
        {
            var linhasTerminaisBD = _servicoBD.CarregarTodos<LinhaTerminal>().AsQueryable();
            var linhasTabelasBD = _servicoBD.CarregarTodos<LinhaTabela>().AsQueryable();
            var pontosOnibusBD = _servicoBD.CarregarTodos<LinhaTerminalPontoOnibus>().AsQueryable();
            // Delegates the join of FCV, terminals and stops to CarregarPontosPorCodigo over three
            // tracked base sets.
            return OperacaoDetalhesEspecificacao.CarregarPontosPorCodigo(codigoPontoOnibus, codigoFCV, linhasTabelasBD, pontosOnibusBD, linhasTerminaisBD);
        }

        public IEnumerable<LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDSPorTerminal(int codigoTerminal)
        {
            var especificacao = OperacaoDetalhesEspecificacao.CarregarBatidasRFIDPorTerminal(codigoTerminal);
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        /// <summary>
        /// Finds the latest DataHora of the vehicle that is strictly before dataMaxima; with none,
        /// dataMaxima itself is returned. Rows with a null DataHora never pass the comparison, so
        /// Value is only read on a row that has a time.
        /// </summary>
        public DateTime BuscarDataRegistroInferior(int codigoVeiculo, DateTime dataMaxima)
        {
            var rastreamento = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();
            var rastreamentoHistorico = rastreamento.Where(rh => rh.DataHora < dataMaxima && rh.CodigoVeiculo == codigoVeiculo).OrderByDescending(rh => rh.DataHora).FirstOrDefault();
            return rastreamentoHistorico != null ? rastreamentoHistorico.DataHora.Value : dataMaxima;
        }

        public IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            var especificacao = OperacaoEspecificacao.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaMotorista> CarregarMotoristas(int codigoFcv)
        {
            var especificacao = OperacaoEspecificacao.CarregarMotoristas(codigoFcv);
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaMotorista> CarregarMotoristasFcvs(List<int> codigoFcv)
        {
            // Driver rows of several FCVs come from one query with an IN test on
            // CodigoLinhasTabela, without tracking; the conductor loader below works the same way.
            return _servicoBD.CarregarTodos<LinhaMotorista>().AsQueryable().AsNoTracking().Where(x => codigoFcv.Contains(x.CodigoLinhasTabela)).ToList();
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaCobrador> CarregarCobradores(int codigoFcv)
        {
            var especificacao = OperacaoEspecificacao.CarregarCobradores(codigoFcv);
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaCobrador> CarregarCobradoresFcvs(List<int> codigoFcv)
        {
            return _servicoBD.CarregarTodos<LinhaCobrador>().AsQueryable().AsNoTracking().Where(x => codigoFcv.Contains(x.CodigoLinhasTabela)).ToList();
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaTerminal> CarregarLinhasTerminaisFormas(ODataQueryOptions queryOptions)
        {
            // Applies the OData options to LinhaTerminal and includes each terminal's shapes down
            // to their coordinates, plus its line and operation.
            return _servicoBD.CarregarPorODataQuery<LinhaTerminal>
                                (queryOptions,
                                t => t.LinhasTerminaisFormas,
                                t => t.LinhasTerminaisFormas.Select(s => s.Forma),
                                t => t.LinhasTerminaisFormas.Select(s => s.Forma.Coordenadas),
                                t => t.Linha,
                                t => t.Operacao);
        }

        /// <summary>
        /// Builds each link of the given lines with its itinerary points and its deviations, and
        /// each deviation with its points and parent link. The data comes from five separate
        /// no-tracking queries joined in memory.
        /// </summary>
        public IEnumerable<LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerariosList(string codigosLinhas)
        {
            try
            {
                // A null argument gives an empty list rather than an exception.
                if (codigosLinhas == null)
                    return new List<LinhaEnlace>();

                // Each comma-separated part goes through Convert.ToInt32, so "12,30" gives codes
                // 12 and 30. A part that is not an integer throws FormatException, which the catch
                // below turns into a logged error and an empty list.
                var codigos = codigosLinhas.Split(',')?.Select(s => Convert.ToInt32(s))?.ToList();

                // Only links with Apagado "F" are kept; links with a null CodigoLinha do not match
                // the IN test.
                var linhasEnlaces = _servicoBD.CarregarTodos<LinhaEnlace>().AsQueryable().AsNoTracking().Where(w => codigos.Contains(w.CodigoLinha.Value) && w.Apagado == "F").ToList();

                var codigosEnlaces = linhasEnlaces.Select(s => s.Codigo).ToList();

                var linhasEnlacesItinerarios = _servicoBD.CarregarTodos<LinhaEnlaceItinerario>().AsQueryable().AsNoTracking().Where(w => codigosEnlaces.Contains(w.CodigoEnlace)).ToList();

                // Itineraries and deviations are looked up by the codes of the links just loaded,
                // one query each instead of one per link.
                var enlacesDesvios = _servicoBD.CarregarTodos<EnlaceDesvio>().AsQueryable().AsNoTracking().Where(w => codigosEnlaces.Contains(w.CodigoEnlace)).ToList();

                if (enlacesDesvios != null && enlacesDesvios.Any())
                {
                    var codigosDesvios = enlacesDesvios.Select(s => s.Codigo).ToList();

                    // Points are fetched only when deviations exist; when no points match, the
                    // deviations keep Pontos and LinhaEnlace as loaded.
                    var pontos = _servicoBD.CarregarTodos<EnlaceDesvioPonto>().AsQueryable().AsNoTracking().Where(w => codigosDesvios.Contains(w.CodigoDesvio)).ToList();
                    if (pontos != null && pontos.Any())
                        enlacesDesvios.Each(e => { e.Pontos = pontos.Where(w => w.CodigoDesvio == e.Codigo).ToList(); e.LinhaEnlace = linhasEnlaces.FirstOrDefault(f => f.Codigo == e.CodigoEnlace); });
                }

                // Each link gets the itineraries and deviations whose CodigoEnlace equals its
                // code; a link with none of either gets empty lists.
                linhasEnlaces.Each(e => { e.LinhasEnlacesItinerarios = linhasEnlacesItinerarios.Where(w => w.CodigoEnlace == e.Codigo).ToList(); e.EnlacesDesvios = enlacesDesvios.Where(w => w.CodigoEnlace == e.Codigo).ToList(); });

                return linhasEnlaces;
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is logged and swallowed, so a caller cannot tell
                // an error from a line without links.
                Logger.Error(ex);
                return new List<LinhaEnlace>();
            }
        }

        /// <summary>
        /// Assembles one FCV with its terminals (each with line and operation), origin terminals
        /// with their garage, vehicle rows, alarms, all non-deleted operations and its line. It
        /// mixes Dapper SQL with entity queries.
        /// </summary>
        public Contexto.Operacao.Entidades.LinhaTabela CarregarLinhasTabelasComRelacionamentos(int codigoFcv)
        {
            // Multi-mapping splits on CODIGO, so each row yields a LinhaTabela with one terminal,
            // and that terminal gets its line and operation. The query must return at least one
            // row for codigoFcv; with none, fcv below is null and reading fcv.Terminais throws
            // NullReferenceException.
            var linhas = _repositoryDapper.GetList<LinhaTabela, LinhaTerminal, Linha, Operacoes>(Query.Queries.ConsultaFCV(codigoFcv),
               (linhaTabela, linhaTerminal, linha, operacao) =>
               {
                   linhaTerminal.Linha = linha;
                   linhaTerminal.Operacao = operacao;
                   linhaTabela.Terminais = new List<LinhaTerminal>() { linhaTerminal };
                   return linhaTabela;
               }, null, "CODIGO");

            // Rows of the same FCV are grouped by code; the first instance is kept and receives
            // the terminals of all rows, so three rows of FCV 40 give one object with three
            // terminals.
            var linhasTabelaBaseQuery = linhas.GroupBy(x => x.Codigo).Select(lt =>
            {
                var linhaTabela = lt.FirstOrDefault();
                linhaTabela.Terminais = lt.SelectMany(t => t.Terminais).ToList();
                return linhaTabela;
            });
            var fcv = linhasTabelaBaseQuery.FirstOrDefault();
            // The terminals from the join are replaced by fully loaded rows, with line and
            // operation reattached.
            fcv.Terminais = PreencheTerminaisFCV(fcv.Terminais);

            // The ?. turns a null from GetList into a null LinhasTerminaisOrigem instead of an
            // exception.
            fcv.LinhasTerminaisOrigem = _repositoryDapper.GetList<LinhaTerminal>(Query.Queries.ConsultaTerminaisLinhaTabelaOrigem(fcv.Codigo))?.ToList();

            fcv.LinhasTabelasVeiculos = _servicoBD.CarregarTodos<LinhaTabelaVeiculo>(x => x.Veiculo).AsQueryable().Where(x => x.CodigoLinhaTabela == fcv.Codigo).ToList();

            fcv.VeiculosAlarmes = _servicoBD.CarregarTodos<VeiculoAlarme>(x => x.AlarmesEventos.TipoUsuario, x => x.TerminalOcorrencia, x => x.LinhasTabelas.Terminais).AsQueryable().Where(x => x.CodigoLinha == fcv.Codigo).ToList();

            // Every operation with Apagado "F" is attached, not only those used by this FCV.
            fcv.Operacoes = _servicoBD.CarregarTodos<Operacoes>().AsQueryable().Where(x => x.Apagado == "F").ToList();

            if (fcv.CodigoLinha.HasValue)
                fcv.Linhas = _servicoBD.CarregarPorCodigo<Linha>(fcv.CodigoLinha.Value);

            // This is the same setting as in the paged load; here false turns on the terminal
            // reordering and speed calculation below.
            var clienteBus = Convert.ToBoolean(ConfigurationManager.AppSettings["ClienteBus"]);

            if (!clienteBus)
            {
                // Terminals with a realized arrival come first (descending on HasValue puts true
                // ahead), then they are ordered by realized arrival and then by planned arrival.
                fcv.Terminais = fcv.Terminais.OrderByDescending(n => n.ChegadaRealizada.HasValue).ThenBy(x => x.ChegadaRealizada).ThenBy(x => x.ChegadaPrevista).ToList();

                // Each ToList() builds a new list over the same LinhaTerminal objects, so writes
                // to VelocidadeMedia through it reach the terminals held in fcv.Terminais.
                for (var i = 0; i < fcv.Terminais.ToList().Count; i++)
                {
                    // A speed is worked out only for terminals after the first whose speed is null
                    // or 0 and whose own and previous odometer readings are both set.
                    if (i > 0 && fcv.Terminais.ToList()[i].VelocidadeMedia.GetValueOrDefault() == 0 && fcv.Terminais.ToList()[i].Hodometro != null && fcv.Terminais.ToList()[i - 1].Hodometro != null)
                    {
                        try
                        {
                            // Distance is the odometer difference, and time runs from the previous
                            // terminal's realized departure to this one's realized arrival. Speed
                            // is distance over hours, rounded by Convert.ToInt32 to the nearest
                            // integer with ties to even: odometers 120 and 150, departure 10:00
                            // and arrival 10:30 give 30 / 0.5 = 60. A missing departure or arrival
                            // makes Value throw, and the catch sets 0.
                            var distanciaPercorrida = fcv.Terminais.ToList()[i].Hodometro - fcv.Terminais.ToList()[i - 1].Hodometro;
                            var intervaloTempo = fcv.Terminais.ToList()[i].ChegadaRealizada.Value - fcv.Terminais.ToList()[i - 1].SaidaRealizada.Value;
                            // A distance or interval that is not positive gives 0 instead of a
                            // negative or infinite speed.
                            fcv.Terminais.ToList()[i].VelocidadeMedia = distanciaPercorrida > 0 && intervaloTempo.TotalSeconds > 0 ? Convert.ToInt32(distanciaPercorrida / intervaloTempo.TotalHours) : 0;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            fcv.Terminais.ToList()[i].VelocidadeMedia = 0;
                        }
                    }
                }
            }

            // The garage of each origin terminal comes from LINHAS_TERMINAIS by code; with no
            // origin terminals the list stays empty and no query runs.
            var tupleOrigem = new List<DtoGaragem>();

            var ids = fcv?.LinhasTerminaisOrigem?.Select(s => s.Codigo);
            if (ids != null && ids.Any())
            {
                // The codes are ints joined with commas into the IN list, so codes 8 and 15 give
                // IN (8,15).
                var query = "SELECT CODIGO_LINHAS_TABELAS as CodigoFCV, CODIGO as CodigoTerminal, GARAGEM FROM LINHAS_TERMINAIS WHERE CODIGO in (" + string.Join(",", ids) + ")";
                tupleOrigem = _repositoryDapper.GetList<DtoGaragem>(query).ToList();
            }

            // Each origin terminal gets the Garagem of the row with its code, or null when no row
            // came back for it.
            fcv?.LinhasTerminaisOrigem?.Each(t => t.Garagem = tupleOrigem?.FirstOrDefault(g => g.CodigoTerminal == t.Codigo)?.Garagem);

            return fcv;
        }

        /// <summary>
        /// Replaces the thin terminal rows from the multi-mapped query with full LINHAS_TERMINAIS
        /// rows. The line and operation are then reattached by the codes read from the thin rows.
        /// Three Dapper queries fetch all lines, operations and terminals at once instead of one
        /// query per terminal.
        /// </summary>
        private ICollection<LinhaTerminal> PreencheTerminaisFCV(ICollection<LinhaTerminal> fcvTerminais)
        {
            // Terminals without a line or an operation are left out of the code lists, and they
            // end up with a null Linha or Operacao.
            var codigosLinhas = fcvTerminais.Where(x => x.Linha != null).Select(x => x.Linha.Codigo).Distinct().ToList();
            var linhas = _repositoryDapper.GetList<Linha>(Query.Queries.ConsultaLinhas(codigosLinhas));

            var codigoOperacoes = fcvTerminais.Where(x => x.Operacao != null).Select(x => x.Operacao.Codigo).Distinct().ToList();
            var operacoes = _repositoryDapper.GetList<Operacoes>(Query.Queries.ConsultaOperacoes(codigoOperacoes));

            var codigoTerminal = fcvTerminais.Select(x => x.Codigo).Distinct().ToList();
            var terminais = _repositoryDapper.GetList<LinhaTerminal>(Query.Queries.ConsultaLinhasTerminais(codigoTerminal));
            var listaTerminais = new List<LinhaTerminal>();

            fcvTerminais.ToList().ForEach(terminal =>
            {
                var codigoLinha = terminal.Linha?.Codigo;
                var codigoOperacao = terminal.Operacao?.Codigo;

                // Reassigning the lambda parameter only changes the local variable; the reloaded
                // object is what gets added to the result. A terminal code missing from the
                // reloaded rows leaves terminal null, and the next line throws.
                terminal = terminais.FirstOrDefault(x => terminal.Codigo == x.Codigo);
                terminal.Linha = linhas.FirstOrDefault(x => x.Codigo == codigoLinha);
                terminal.Operacao = operacoes.FirstOrDefault(x => x.Codigo == codigoOperacao);

                listaTerminais.Add(terminal);
            });
            // The returned list follows the order of the input terminals.
            return listaTerminais;
        }

        /// <summary>
        /// Loads alarms by the OData options and rebuilds each one as a new VeiculoAlarme with its
        /// company and vehicle attached. It then fills in each alarm's dynamic info, its occurrence
        /// terminal, and that terminal's shapes with coordinates.
        /// </summary>
        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmesComTerminal(ODataQueryOptions queryOptions)
        {
            var veiculosAlarmes = _servicoBD.CarregarPorODataQuery<VeiculoAlarme>(queryOptions);

            var empresas = _servicoBD.CarregarTodos<Contexto.Operacao.Entidades.Empresa>().AsQueryable();

            var veiculos = _servicoBD.CarregarTodos<Contexto.Operacao.Entidades.Veiculo>().AsQueryable();
            var terminalOcorrencia = _servicoBD.CarregarTodos<Contexto.Operacao.Entidades.LinhaTerminal>().AsQueryable();
            var veiculosAlarmesInfDin = _servicoBD.CarregarTodos<Contexto.Operacao.Entidades.VeiculoAlarmeInfDin>().AsQueryable();
            var linhaTerminalForma = _servicoBD.CarregarTodos<Contexto.Operacao.Entidades.LinhaTerminalForma>().AsQueryable();

            // Both joins are inner joins, so an alarm whose company or vehicle is not found drops
            // out. The copy lists the fields one by one, so a field added to VeiculoAlarme is lost
            // here unless it is listed too.
            veiculosAlarmes = (from va in veiculosAlarmes
                               join e in empresas on va.CodigoEmpresa equals e.Codigo
                               select new
                               {
                                   va,
                                   e
                               })
                            .Join(veiculos, a => a.va.CodigoVeiculo, v => v.Codigo,
                                    (a, v) => new Contexto.Operacao.Entidades.VeiculoAlarme
                                    {
                                        AguardoHistorico = a.va.AguardoHistorico,
                                        AlarmesEventos = a.va.AlarmesEventos,
                                        Bairro = a.va.Bairro,
                                        Cidade = a.va.Cidade,
                                        Codigo = a.va.Codigo,
                                        CodigoAlarmeEvento = a.va.CodigoAlarmeEvento,
                                        CodigoAlarmeOrigem = a.va.CodigoAlarmeOrigem,
                                        CodigoAlarmePai = a.va.CodigoAlarmePai,
                                        CodigoAlarmesJustificativas = a.va.CodigoAlarmesJustificativas,
                                        CodigoAVL = a.va.CodigoAVL,
                                        CodigoDispositivo = a.va.CodigoDispositivo,
                                        CodigoEmpresa = a.va.CodigoEmpresa,
                                        CodigoInconformPacMan = a.va.CodigoInconformPacMan,
                                        CodigoJustificativaInvalidacao = a.va.CodigoJustificativaInvalidacao,
                                        CodigoJustificativaTabVertical = a.va.CodigoJustificativaTabVertical,
                                        CodigoLinha = a.va.CodigoLinha,
                                        CodigoOperacao = a.va.CodigoOperacao,
                                        CodigoOS = a.va.CodigoOS,
                                        CodigoRegistroTerminal = a.va.CodigoRegistroTerminal,
                                        CodigoRegistroTerminalOcorrenc = a.va.CodigoRegistroTerminalOcorrenc,
                                        CodigoSetorCumprimento = a.va.CodigoSetorCumprimento,
                                        CodigoUsuario = a.va.CodigoUsuario,
                                        CodigoVeiculo = a.va.CodigoVeiculo,
                                        DataHoraAlarme = a.va.DataHoraAlarme,
                                        DataHoraFim = a.va.DataHoraFim,
                                        DataHoraInsercao = a.va.DataHoraInsercao,
                                        DataHoraTermino = a.va.DataHoraTermino,
                                        Direcao = a.va.Direcao,
                                        Empresa = a.e,
                                        Endereco = a.va.Endereco,
                                        Estornado = a.va.Estornado,
                                        EventoRelacaoDataHora = a.va.EventoRelacaoDataHora,
                                        EventoRelacaoLatitude = a.va.EventoRelacaoLatitude,
                                        EventoRelacaoLongitude = a.va.EventoRelacaoLongitude,
                                        EventoRelacaoOS = a.va.EventoRelacaoOS,
                                        Hodometro1 = a.va.Hodometro1,
                                        Hodometro2 = a.va.Hodometro2,
                                        Horimetro = a.va.Horimetro,
                                        IdentificadorDispositivoEvento = a.va.IdentificadorDispositivoEvento,
                                        Latitude = a.va.Latitude,
                                        LinhasTabelas = a.va.LinhasTabelas,
                                        Longitude = a.va.Longitude,
                                        Mensagem = a.va.Mensagem,
                                        Motorista = a.va.Motorista,
                                        NivelAcesso = a.va.NivelAcesso,
                                        Observacao = a.va.Observacao,
                                        Parametros = a.va.Parametros,
                                        Processado = a.va.Processado,
                                        RegraOrigem = a.va.RegraOrigem,
                                        SinalGPS = a.va.SinalGPS,
                                        Status = a.va.Status,
                                        TerminalOcorrencia = a.va.TerminalOcorrencia,
                                        TipoAtraso = a.va.TipoAtraso,
                                        UF = a.va.UF,
                                        VeiculoPrincipal = v,
                                        VeiculosAlarmesInfDin = a.va.VeiculosAlarmesInfDin,
                                        Velocidade = a.va.Velocidade
                                    })
                            .ToList();

            //// Adiciona as informações de parametros dinamicos de cada alarme
            veiculosAlarmes.ToList().ForEach(item =>
            {
                // Dynamic info is loaded in a separate query per alarm, so n alarms cost at least
                // n queries.
                item.VeiculosAlarmesInfDin = veiculosAlarmesInfDin.Where(v => v.CodigoVeiculosAlarmes == item.Codigo).ToList();

                // The terminal is looked up by CodigoRegistroTerminalOcorrenc, and Any and
                // FirstOrDefault each run the query. When nothing matches, the alarm keeps the
                // TerminalOcorrencia copied from the source alarm, and that terminal's shapes are
                // still processed below if present.
                var terminalOcorrenciaQuery = terminalOcorrencia.Where(t => t.Codigo == item.CodigoRegistroTerminalOcorrenc);

                if (terminalOcorrenciaQuery.Any())
                {
                    item.TerminalOcorrencia = terminalOcorrenciaQuery.FirstOrDefault();
                    item.TerminalOcorrencia.LinhasTerminaisFormas = linhaTerminalForma.Where(l => l.CodigoTerminal == item.TerminalOcorrencia.Codigo).ToList();
                }

                // The terminal's shapes are filled in parallel with two Dapper queries each: the
                // shape row by CodigoForma, then its coordinates. Exceptions inside ForAll come
                // out wrapped in an AggregateException. A shape code with no row leaves Forma
                // null, so setting its Coordenadas throws.
                item.TerminalOcorrencia?.LinhasTerminaisFormas?.AsParallel().ForAll(formaTerminal =>
                {
                    var query = $@"SELECT FIRST (2) 
""B"".""CODIGO"" AS ""CODIGO"", 
""B"".""COR"" AS ""COR"", 
""B"".""TIPO"" AS ""TIPO"", 
""B"".""CENTRO_LATITUDE"" AS ""CENTRO_LATITUDE"", 
""B"".""CENTRO_LONGITUDE"" AS ""CENTRO_LONGITUDE"", 
""B"".""RAIO"" AS ""RAIO"", 
""B"".""APAGADO"" AS ""APAGADO"", 
""B"".""CODIGOEMPRESA"" AS ""CODIGOEMPRESA"", 
""B"".""DESCRICAO"" AS ""DESCRICAO"", 
""B"".""IDENTIFICADOR"" AS ""IDENTIFICADOR"", 
""B"".""REF_LATITUDE"" AS ""REF_LATITUDE"", 
""B"".""REF_LONGITUDE"" AS ""REF_LONGITUDE"", 
""B"".""CODIGO_FORMA_ORIGEM"" AS ""CODIGO_FORMA_ORIGEM"", 
""B"".""STATUS_FORMA"" AS ""STATUS_FORMA"", 
""B"".""DATA_FINALIZACAO"" AS ""DATA_FINALIZACAO""
FROM ""FORMAS"" AS ""B""
WHERE ""B"".""CODIGO"" = {formaTerminal.CodigoForma}";

                    // Only the first of the up to two returned rows is used as the shape.
                    formaTerminal.Forma = _repositoryDapper.GetList<Forma>(query).AsQueryable().AsNoTracking().FirstOrDefault();
                    var queryCoordenadas = $@"SELECT 
""B"".""CODIGO"" AS ""CODIGO"", 
""B"".""CODIGOFORMA"" AS ""CODIGOFORMA"", 
""B"".""LATITUDE"" AS ""LATITUDE"", 
""B"".""LONGITUDE"" AS ""LONGITUDE"", 
""B"".""SEQUENCIA"" AS ""SEQUENCIA""
FROM ""FORMAS_COORDENADAS"" AS ""B""
WHERE ""B"".""CODIGOFORMA"" = {formaTerminal.CodigoForma}";

                    formaTerminal.Forma.Coordenadas = _repositoryDapper.GetList<FormaCoordenada>(queryCoordenadas).AsQueryable().AsNoTracking().ToList();
                });
            });

            return veiculosAlarmes;
        }

        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmesSemTerminal(ODataQueryOptions queryOptions)
        {
            // Loads the same alarms without terminals or shapes; the entity service includes only
            // company, dynamic info and vehicle.
            return _servicoBD.CarregarPorODataQuery<VeiculoAlarme>
                (queryOptions,
                t => t.Empresa,
                t => t.VeiculosAlarmesInfDin,
                t => t.VeiculoPrincipal
                );
        }

        public IEnumerable<VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigo(int codigoVeiculoAlarme)
        {
            var veiculosAlarmesInfDin = _servicoBD.CarregarTodos<VeiculoAlarmeInfDin>().AsQueryable();
            // The rows are not materialized here; rows with a null CodigoVeiculosAlarmes do not
            // match.
            return veiculosAlarmesInfDin.Where(r => r.CodigoVeiculosAlarmes.Value == codigoVeiculoAlarme);
        }

        /// <summary>
        /// Returns true when any convocation link refers to one of the given alarm codes, and false
        /// for an empty sequence. The strings go through Convert.ToInt32, so a non-numeric code
        /// throws FormatException and a null one becomes 0.
        /// </summary>
        public bool ExisteConvocacaoParaAlarme(IEnumerable<string> codigos)
        {
            var alarmeConvocado = _servicoBD.CarregarTodos<VinculoConvocacaoAlarme>().AsQueryable().AsNoTracking();
            var codigosINT = new List<int>();
            codigos.Each(e => codigosINT.Add(Convert.ToInt32(e)));
            return alarmeConvocado.Any(a => codigosINT.Contains(a.CodigoAlarme));
        }

        /// <summary>
        /// Each entry is split on ';': "12;34" gives 12 in the first sequence and 34 in the second.
        /// The two sequences go to the specification separately, and their Selects are deferred.
        /// int.Parse therefore runs only when they are enumerated, and it can then throw
        /// FormatException, or IndexOutOfRangeException for an entry without ';'.
        /// </summary>
        public IEnumerable<LinhaEntidade> CarregarLinhasEntidades(IList<string> linhasEGruposDictonary)
        {
            var resultado = new List<LinhaEntidade>();

            var ids1 = linhasEGruposDictonary.Select(x => int.Parse(x.Split(';')[0])).AsEnumerable();
            var ids2 = linhasEGruposDictonary.Select(x => int.Parse(x.Split(';')[1])).AsEnumerable();
            var especificacao = OperacaoEspecificacao.CarregarLinhasEntidadesPorLinhaEGrupoEntidade(ids1, ids2);

            resultado.AddRange(_servicoBD.CarregarPorEspecificacoes(especificacao));
            return resultado;
        }

        public IList<Contexto.Operacao.Entidades.VeiculoAlarme> CarregarVeiculosAlarmesPorLinhaTabela(int codigoLinhaTabela, int nivelAcesso)
        {
            var especificacao = OperacaoEspecificacao.CarregarPorLinhaTabela(codigoLinhaTabela, nivelAcesso);
            // Alarms of the line table at the given access level, with their occurrence terminal,
            // materialized before return.
            return _servicoBD.CarregarPorEspecificacoes(especificacao, t => t.TerminalOcorrencia).ToList();
        }

        public IEnumerable<Contexto.Operacao.Entidades.EnlaceDesvio> CarregarEnlacesDesviosPorEnlaces(List<int> codigosEnlaces)
        {
            var especificacao = OperacaoEspecificacao.CarregarEnlacesDesviosPorEnlaces(codigosEnlaces);
            return _servicoBD.CarregarPorEspecificacoes(especificacao,
                t => t.Pontos);
        }

        public IList<Contexto.Operacao.Entidades.LinhaTabela> CarregarLinhasTabelasComAlarmes(ODataQueryOptions queryOptions)
        {
            // Applies the OData options to line tables, including each alarm's event with its user
            // type, each alarm's occurrence terminal and each vehicle row's vehicle; the list is
            // materialized here.
            var parametrosResult = _servicoBD.CarregarPorODataQuery<LinhaTabela>(queryOptions,
                t => t.VeiculosAlarmes.Select(va => va.AlarmesEventos.TipoUsuario),
                t => t.VeiculosAlarmes.Select(v => v.TerminalOcorrencia),
                t => t.LinhasTabelasVeiculos.Select(v => v.Veiculo)
                );

            return parametrosResult.ToList();
        }

        /// <summary>
        /// Retorna todas as operações cadastradas
        /// </summary>
        public IEnumerable<Contexto.Comum.Entidades.Operacoes> CarregarOperacoes()
        {
            // Loads the operations through the specification and converts them to the common
            // Operacoes type, for which the constructor registered a map.
            var especificacao = OperacaoEspecificacao.CarregarOperacoes();
            var acoes = _servicoBD.CarregarPorEspecificacoes(especificacao);
            return acoes.MapearListaPara<Contexto.Comum.Entidades.Operacoes>();
        }

        /// <summary>
        /// Builds the Cortex reply as JSON text by hand, one member per row keyed by DDATA, whose
        /// value is an object of three string fields, as in
        /// {"&lt;DDATA&gt;":{"latitude":"&lt;CAMPO1&gt;","longitude":"&lt;CAMPO2&gt;","velocidade":"&lt;CAMPO3&gt;"}}.
        /// The field names come from the first row only, so all rows are labelled alike. On an
        /// empty sequence FirstOrDefault gives null and the property read throws, so
        /// CarregarSolicitacaoCortex checks Any before calling.
        /// </summary>
        private string FormatarResponseAPICortex(IEnumerable<IPOSINF> posinf)
        {
            string campo1, campo2, campo3;
            // When SOLICITACAO equals the POS description the fields are latitude, longitude and
            // velocidade; any other value gets motorista, cobrador and linha.
            if (posinf.FirstOrDefault().SOLICITACAO == EnumSolicitacao.POS.Descricao())
            {
                campo1 = "latitude";
                campo2 = "longitude";
                campo3 = "velocidade";
            }
            else
            {
                campo1 = "motorista";
                campo2 = "cobrador";
                campo3 = "linha";
            }
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("{");
            // The loop writes the members with no separator between them; the commas are added
            // after the loop.
            foreach (var item in posinf)
            {
                stringBuilder.Append('\"');
                stringBuilder.Append(item.DDATA);
                stringBuilder.Append('\"');
                stringBuilder.Append(':');
                stringBuilder.Append('{');
                stringBuilder.Append('\"');
                stringBuilder.Append(campo1);
                stringBuilder.Append('\"');
                stringBuilder.Append(':');
                stringBuilder.Append('\"');
                stringBuilder.Append(item.CAMPO1);
                stringBuilder.Append('\"');
                stringBuilder.Append(',');
                stringBuilder.Append('\"');
                stringBuilder.Append(campo2);
                stringBuilder.Append('\"');
                stringBuilder.Append(':');
                stringBuilder.Append('\"');
                stringBuilder.Append(item.CAMPO2);
                stringBuilder.Append('\"');
                stringBuilder.Append(',');
                stringBuilder.Append('\"');
                stringBuilder.Append(campo3);
                stringBuilder.Append('\"');
                stringBuilder.Append(':');
                stringBuilder.Append('\"');
                stringBuilder.Append(item.CAMPO3);
                stringBuilder.Append('\"');
                stringBuilder.Append("}");
            }
            stringBuilder.Append("}");
            var jsonString = stringBuilder.ToString();
            // A comma goes wherever a closing brace is followed by a quote and the letter D. That
            // is where one member ends and the next begins only when each DDATA text starts with
            // D.
            jsonString = jsonString.Replace("}\"D", "},\"D");

            return jsonString;
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaEnlace> CarregarLinhasEnlacesETerminais(int codigoLinha)
        {
            // Loads the plan of a line: its links with itinerary points, deviations and their
            // points, and the line itself with its shapes down to the coordinates.
            var especificacao = OperacaoEspecificacao.CarregarPlanejamentoPorCodigoLinha(codigoLinha);
            return _servicoBD.CarregarPorEspecificacoes(especificacao,
                t => t.LinhasEnlacesItinerarios,
                t => t.EnlacesDesvios,
                t => t.EnlacesDesvios.Select(ed => ed.Pontos),
                t => t.Linha,
                t => t.Linha.LinhasFormas,
                t => t.Linha.LinhasFormas.Select(f => f.Forma),
                t => t.Linha.LinhasFormas.Select(f => f.Forma.Coordenadas));
        }

        /// <summary>
        /// Loads the justifications for a rule origin and splits them into the normal list and the
        /// invalidation list using the company's two link configurations. A missing configuration
        /// is logged as an alert and yields an empty list for that side, while the query still runs
        /// with the codes that exist.
        /// </summary>
        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            var codigos = new List<int>();

            var just = CarregarConfiguracaoVinculacao(codigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes.Justificativas);

            if (just != null)
                codigos.Add(just.CodigoVinculacaoTabelas);
            else
                Logger.Info("Não existe configuração para Justificativas no Sinótico de Veículos", TipoInfoLogger.Alerta);

            var justInval = CarregarConfiguracaoVinculacao(codigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes.JustificativasInvalidadas);

            if (justInval != null)
                codigos.Add(justInval.CodigoVinculacaoTabelas);
            else
                Logger.Info("Não existe configuração para Justificativas Inválidas no Sinótico de Veículos", TipoInfoLogger.Alerta);

            // Both codes go into one query, and the rows are split in memory by CodigoVinculacao;
            // if both configurations point to the same code, both lists hold the same rows.
            var especificacao = OperacaoDetalhesEspecificacao.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, codigos);
            var justRegraOrigem = _servicoBD.CarregarPorEspecificacoes(especificacao).ToList();

            return new ListaJustificativas()
            {
                Justificativas = just == null ? new List<Justificativas>() : justRegraOrigem?.Where(j => j.CodigoVinculacao == just.CodigoVinculacaoTabelas)?.ToList(),
                JustificativasInvalidacao = justInval == null ? new List<Justificativas>() : justRegraOrigem?.Where(j => j.CodigoVinculacao == justInval.CodigoVinculacaoTabelas)?.ToList()
            };
        }

        /// <summary>
        /// Returns the link configuration whose Identificador equals the description of
        /// nomeVinculacao, searched within the first Operacao application configuration of the
        /// company; null when either one is missing.
        /// </summary>
        private Contexto.Operacao.Entidades.ConfiguracaoAppVinculacao CarregarConfiguracaoVinculacao(int codigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes nomeVinculacao)
        {
            // The match compares NomeAplicativo with the description of the Operacao mnemonic, so
            // a configuration stored under any other text is not found.
            var config = _servicoBD.CarregarTodos<Contexto.Operacao.Entidades.ConfiguracaoApp>(x => x.ConfiguracaoAppVinculacao)
                .FirstOrDefault(x => x.NomeAplicativo.Equals(InfraEstrutura.Enumeradores.MnmonicoAplicacao.Operacao.Descricao()) && x.CodigoEmpresa == codigoEmpresa);

            if (config != null)
            {
                return config.ConfiguracaoAppVinculacao.FirstOrDefault(x => x.Identificador.Equals(nomeVinculacao.Descricao()));
            }

            return null;
        }

        public AlarmeEvento CarregarAlarmeEvento(int codigoVeiculoAlarme)
        {
            // Returns the first alarm event that has an alarm with the given code, together with
            // its user type, or null.
            var alarmeEvento = _servicoBD.CarregarTodos<AlarmeEvento>().AsQueryable().Include(x => x.TipoUsuario).Where(x => x.VeiculosAlarmes.Any(y => y.Codigo == codigoVeiculoAlarme));
            return alarmeEvento.FirstOrDefault();
        }

        /// <summary>
        /// Builds the trip-change header for an FCV: a title made of vehicle, line, table, journey
        /// and line description, plus the terminals, with coordinates, to choose from.
        /// </summary>
        public TerminalTrocaOP CarregarTerminalTrocaPorFCV(int fcv)
        {
            // {0} is the FCV code; an FCV with several vehicle rows gives several titles, and only
            // the first is used below.
            var query = @"
            SELECT 
	            LTV.IDENTIFICADOR_VEICULO || ' - ' || LT.IDENTIFICADOR_LINHA || '/'|| LT.IDENTIFICADOR_TABELA || '/' || LT.IDENTIFICADOR_JORNADA || ' - ' || LT.DESCRICAO_LINHA AS TituloLinha
            FROM LINHAS_TABELAS LT
	        INNER JOIN LINHAS_TABELAS_VEICULOS LTV ON LTV.CODIGO_LINHA_TABELA = LT.CODIGO     
            WHERE LT.CODIGO = {0}";
            query = string.Format(query, fcv.ToString());
            var terminal = _repositoryDapper.GetList<TerminalTrocaOP>(query);
            // Keeps one terminal per DESCRICAO_TERMINAL, the one with the highest code, whose
            // entity group has a shape row with APAGADO 'F' and whose shape TIPO is not 4. For
            // coordinates, TIPO 1 or 2 takes the first FORMAS_COORDENADAS row, TIPO 3 takes the
            // centre, and any other TIPO gives null.
            var queryTerminal = @"
            SELECT 
	            lt.CODIGO AS Codigo,
                lt.DESCRICAO_TERMINAL AS Descricao,
                CASE 
                    WHEN f.TIPO = 1 OR f.TIPO = 2 THEN (SELECT LATITUDE FROM FORMAS_COORDENADAS WHERE CODIGOFORMA = f.CODIGO ROWS 1)
                    WHEN f.TIPO = 3 THEN f.CENTRO_LATITUDE
                    ELSE null
                END AS Latitude,
                CASE 
                    WHEN f.TIPO = 1 OR f.TIPO = 2 THEN (SELECT LONGITUDE FROM FORMAS_COORDENADAS WHERE CODIGOFORMA = f.CODIGO ROWS 1)
                    WHEN f.TIPO = 3 THEN f.CENTRO_LONGITUDE
                    ELSE null 
                END AS Longitude,
                lt.Garagem
            FROM LINHAS_TERMINAIS lt
                INNER JOIN TAB_VERT_REP_FORMAS tvrf ON tvrf.CODIGO_GRUPO = lt.CODIGO_GRUPO_ENTIDADE AND tvrf.APAGADO = 'F'
	            INNER JOIN FORMAS f ON f.CODIGO = tvrf.CODIGO_FORMA
            WHERE LT.CODIGO_LINHAS_TABELAS = {0}
            AND LT.CODIGO IN (
	            SELECT DISTINCT MAX(LT.CODIGO)
	            FROM LINHAS_TERMINAIS lt
	                INNER JOIN TAB_VERT_REP_FORMAS tvrf ON tvrf.CODIGO_GRUPO = lt.CODIGO_GRUPO_ENTIDADE AND tvrf.APAGADO = 'F'
	                INNER JOIN FORMAS f ON f.CODIGO = tvrf.CODIGO_FORMA     
	            WHERE LT.CODIGO_LINHAS_TABELAS = {0}
	            GROUP BY LT.DESCRICAO_TERMINAL
            )
            AND f.TIPO != 4";

            queryTerminal = string.Format(queryTerminal, fcv.ToString());

            var dadosTerminal = _repositoryDapper.GetList<TerminalTrocaOPDados>(queryTerminal);

            // The terminal list is set on the first title; with no title row FirstOrDefault gives
            // null and this line throws NullReferenceException.
            terminal.FirstOrDefault().DadosTerminalTroca = dadosTerminal.ToList();
            return terminal.FirstOrDefault();

        }

        /// <summary>
        /// Assembles an FCV's execution history from several Dapper queries: header, terminals,
        /// shape coordinates, tracking rows and link coordinates. A null header is returned as
        /// null, though the terminals are loaded before the check.
        /// </summary>
        public HistoricoExecucaoFCVQuery CarregarHistoricoExecucaoFCV(int fcv)
        {
            var historicoExecucaoFCVQuery = _repositoryDapper.GetOne<HistoricoExecucaoFCVQuery>(InfraEstrutura.Dapper.QueryDapper.HistoricoExecucaoFcv.CarregarLinhaTabela(fcv));
            var terminaisFCV = _repositoryDapper.GetList<HistoricoExecucaoFCVTerminalQuery>(InfraEstrutura.Dapper.QueryDapper.HistoricoExecucaoFcv.CarregarLinhaTerminal(fcv));

            if (historicoExecucaoFCVQuery != null)
            {
                historicoExecucaoFCVQuery.Terminais = terminaisFCV.AsEnumerable();

                #region [FormasCordenadas]
                // Coordinates are cached per shape code, so a shape shared by several terminals is
                // loaded once: terminals with shapes 7, 7 and 9 cost two queries. Only terminals
                // with TipoForma 1 get coordinates.
                var formasCoordenadas = new Dictionary<int, IEnumerable<HistoricoExecucaoFCVFormaCoordernadaQuery>>();
                historicoExecucaoFCVQuery.Terminais.Where(x => x.TipoForma == 1).ToList().ForEach(terminal =>
                {
                    IEnumerable<HistoricoExecucaoFCVFormaCoordernadaQuery> formaCoordenadaTemp;
                    if (!formasCoordenadas.TryGetValue(terminal.CodigoForma, out formaCoordenadaTemp))
                    {
                        formaCoordenadaTemp = _repositoryDapper.GetList<HistoricoExecucaoFCVFormaCoordernadaQuery>(InfraEstrutura.Dapper.QueryDapper.HistoricoExecucaoFcv.CarregarFormasCoordenadas(terminal.CodigoForma));
                        formasCoordenadas.Add(terminal.CodigoForma, formaCoordenadaTemp);
                    }
                    terminal.FormasCoordernadas = formaCoordenadaTemp;
                }); 
                #endregion

                // Tracking rows are loaded only when at least two terminals have an arrival or a
                // departure. The query uses the header's vehicle, Chegada and Saida, which must
                // then be non-null or Value throws.
                if (historicoExecucaoFCVQuery.Terminais.Count(x => x.Chegada != null || x.Saida != null) >= 2)
                    historicoExecucaoFCVQuery.Rastreamentos = _repositoryDapper.GetList<HistoricoExecucaoFCVRastreamentoQuery>(InfraEstrutura.Dapper.QueryDapper.HistoricoExecucaoFcv.CarregarRestreamentoHistorico(historicoExecucaoFCVQuery.CodigoVeiculo.Value, historicoExecucaoFCVQuery.Chegada.Value, historicoExecucaoFCVQuery.Saida.Value));

                // Each non-null line code costs one query for its link coordinates; null entries
                // are skipped.
                if (historicoExecucaoFCVQuery.CodigosLinhas.Any())
                {
                    historicoExecucaoFCVQuery.CodigosLinhas.ToList().ForEach(codigoLinha =>
                    {
                        if (codigoLinha != null)
                        {
                            var enlacesCoordernadas = new HistoricoExecucaoFCVEnlancesQuery()
                            {
                                CodigoLinha = codigoLinha.Value,
                            };
                            enlacesCoordernadas.Coordenadas = _repositoryDapper.GetList<HistoricoExecucaoFCVEnlancesLatLongQuery>(InfraEstrutura.Dapper.QueryDapper.HistoricoExecucaoFcv.CarregarLinhasEnlaces(enlacesCoordernadas.CodigoLinha));
                            historicoExecucaoFCVQuery.Enlaces.Add(enlacesCoordernadas);
                        }
                    });
                }
            }

            return historicoExecucaoFCVQuery;
        }

        public IEnumerable<int> CarregarEventoLinha()
        {
            try
            {
                // Returns the codes currently in CONTROLE_LINHA; on error the exception is logged
                // and an empty list returned, so an error looks like an empty table.
                var codigos = _repositoryDapper.GetList<int>("SELECT CODIGO FROM CONTROLE_LINHA");

                return codigos.ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<int>();
            }
        }

        public bool RemoverFcvsControle(int fcv)
        {
            try
            {
                // The FCV code is an int formatted into the statement. True is returned even when
                // no row matched, since the affected count is not read; any exception is logged
                // and gives false.
                _repositoryDapper.Execute($"DELETE FROM CONTROLE_LINHA WHERE CODIGO = {fcv}");
                Logger.Info($"Removido da tabela CONTROLE_LINHA {fcv}");

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return false;
            }
        }

        /// <summary>
        /// Loads the active, non-deleted links of the line that start or end at the entity group
        /// and have VIGENCIA_DE set, together with their itinerary points.
        /// </summary>
        public IEnumerable<Contexto.Operacao.Entidades.LinhaEnlace> CarregarItinerarioEnlaces(int codigoLinha, int codigoGrupoEntidade)
        {
            var query = $@"SELECT LE.CODIGO, LEI.CODIGO, LEI.LATITUDE, LEI.LONGITUDE
                         FROM LINHAS_ENLACES LE
                         JOIN LINHAS_ENLACES_ITINERARIOS LEI ON LEI.CODIGOENLACE = LE.CODIGO
                         WHERE LE.CODIGOLINHA = {codigoLinha}
                           AND LE.APAGADO = 'F'
                           AND LE.ATIVO = 'T'
                           AND (LE.CODIGOGRUPOENTIDADEINI = {codigoGrupoEntidade} OR LE.CODIGOGRUPOENTIDADEFIM = {codigoGrupoEntidade})
                           AND LE.VIGENCIA_DE IS NOT NULL";

            // The split is on CODIGO: the first CODIGO column starts the LinhaEnlace and the
            // second (LEI.CODIGO) starts the LinhaEnlaceItinerario, so each row gives a link with
            // one point.
            var resultado = _repositoryDapper.GetList<LinhaEnlace, LinhaEnlaceItinerario>(query, (enlace, itinerario) =>
            {
                enlace.LinhasEnlacesItinerarios = new List<LinhaEnlaceItinerario>() { itinerario };

                return enlace;
            }, null, "CODIGO");

            // Rows of the same link are merged into its first instance, so a link with 50 points
            // becomes one object with 50 itineraries. The GroupBy is deferred and runs each time
            // the result is enumerated.
            var enlaces = resultado.GroupBy(x => x.Codigo).Select(x =>
            {
                var enlace = x.FirstOrDefault();
                enlace.LinhasEnlacesItinerarios = x.SelectMany(y => y.LinhasEnlacesItinerarios).ToList();

                return enlace;
            });

            return enlaces;
        }

        public List<int> CarregarTerminaisExclusao()
        {
            // Reads the distinct group codes from TERMINAIS_IGNORAR; a null from GetList is passed
            // on as null.
            var query = "SELECT DISTINCT CODIGO_GRUPO_TERMINAL FROM TERMINAIS_IGNORAR;";
            var codigos = _repositoryDapper.GetList<int>(query);
            return codigos != null ? codigos.ToList() : null;
        }

        #region Consultas OData

        /// <summary>
        /// Each OData loader in this region applies the caller's query options to one entity set,
        /// with includes only where listed; CarregarJustificativasOData is the one that
        /// materializes its result here.
        /// </summary>
        public IEnumerable<AlarmesMotorista> CarregarAlarmesMotorista(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<AlarmesMotorista>(queryOptions);
        }

        public IEnumerable<CorrecaoLinhaTerminal> CarregarCorrecoesLinhasTerminais(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<CorrecaoLinhaTerminal>(queryOptions);
        }

        public IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Justificativas>(queryOptions).ToList();
        }

        public IEnumerable<LinhaCobrador> CarregarLinhasCobradores(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<LinhaCobrador>(queryOptions);
        }

        public IEnumerable<LinhaMotorista> CarregarLinhasMotoristas(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<LinhaMotorista>(queryOptions);
        }

        public IEnumerable<LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerarios(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<LinhaEnlace>(queryOptions, x => x.LinhasEnlacesItinerarios);
        }

        public IEnumerable<LinhaEntidade> CarregarLinhasEntidadesOData(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<LinhaEntidade>(queryOptions);
        }

        public IEnumerable<LinhaTerminal> CarregarLinhasTerminais(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<LinhaTerminal>(queryOptions);
        }

        public IEnumerable<Operacoes> CarregarOperacoesOData(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Operacoes>(queryOptions);
        }

        public IEnumerable<Periodo> CarregarPeriodos(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Periodo>(queryOptions);
        }

        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<RastreamentoHistorico>(queryOptions);
        }

        public IEnumerable<Rotograma> CarregarRotogramas(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Rotograma>(queryOptions);
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<TipoVeiculo>(queryOptions);
        }

        public IEnumerable<VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicao(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<VeiculoUltimaPosicao>(queryOptions);
        }

        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<VeiculoAlarme>(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Veiculo> CarregarVeiculosComEmpresa(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Contexto.Operacao.Entidades.Veiculo>(queryOptions, t => t.Empresa);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Veiculo> CarregarVeiculosComTipo(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<Contexto.Operacao.Entidades.Veiculo>(queryOptions, t => t.Tipo);
        }

        public IEnumerable<VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<VinculoConvocacaoAlarme>(queryOptions);
        }

        #endregion

        #region FCVs, motoristas e históricos

        /// <summary>
        /// first is the page size and skip is the offset, as in CarregarTodasFCVsAtivasInativas.
        /// </summary>
        public IEnumerable<FcvOP> CarregarTodasFCVsPaginado(int first, int skip)
        {
            // Pages over every FcvOP row from CarregarTodasFCVs, with no active or inactive
            // specification, unlike the CarregarTodasFCVsAtivasInativas overload.
            return CarregarTodasFCVs().Skip(skip).Take(first);
        }

        /// <summary>
        /// In the database there is no cached copy of the FCV: removing it takes it out of the lines
        /// under control (CONTROLE_LINHA), as RemoverFcvsControle does.
        /// </summary>
        public void RemoverFcv(int fcv)
        {
            // RemoverFcvsControle has already logged any exception; this adds an alert when it
            // returns false, and the caller gets no result either way.
            if (!RemoverFcvsControle(fcv))
                Logger.Info($"FCV {fcv} não removida de CONTROLE_LINHA", TipoInfoLogger.Alerta);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaMotorista> CarregarLinhasMotoristasPorFcv(int codigoFCV)
        {
            var especificacao = OperacaoEspecificacao.CarregarLinhaMotoristaPorFCV(codigoFCV);
            return _servicoBD.CarregarPorEspecificacoes(especificacao);
        }

        /// <summary>
        /// Both date bounds are inclusive; the rows come in time order.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var rastreamentos = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();
            // The rows are materialized before return, so they no longer need the entity service
            // once handed back.
            return rastreamentos.Where(rh => rh.CodigoVeiculo == codigoVeiculo && rh.DataHora >= dataInicio && rh.DataHora <= dataFim).OrderBy(rh => rh.DataHora).ToList();
        }

        /// <summary>
        /// Anterior takes up to quantidade records in the intervaloHoras before dataBusca, newest
        /// first; Posterior takes them in the intervaloHoras after it, oldest first; Completo joins
        /// both sides in time order. Both sides leave out the record at exactly dataBusca.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intervaloHoras)
        {
            // Completo runs the method twice, once per side, and merges the results: with
            // quantidade 5 it returns up to 10 rows in ascending time.
            if (condicaoBuscaHistorico.Equals(CondicaoBuscaHistorico.Completo))
                return CarregarHistoricoAdicional(codigoVeiculo, dataBusca, CondicaoBuscaHistorico.Anterior, quantidade, intervaloHoras)
                    .Concat(CarregarHistoricoAdicional(codigoVeiculo, dataBusca, CondicaoBuscaHistorico.Posterior, quantidade, intervaloHoras))
                    .OrderBy(rh => rh.DataHora)
                    .ToList();

            var especificacao = OperacaoDetalhesEspecificacao.CarregarHistoricoAdicional(codigoVeiculo, dataBusca, condicaoBuscaHistorico);
            // The specification keeps the vehicle's rows on the side of dataBusca that the
            // condition names; the hour window and the count are applied below.
            var rastreamentos = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable().Where(especificacao.Satisfeita());

            if (condicaoBuscaHistorico.Equals(CondicaoBuscaHistorico.Posterior))
            {
                // With dataBusca 10:00, intervaloHoras 2 and quantidade 3, this returns the three
                // earliest rows after 10:00, up to and including 12:00.
                var dataLimite = dataBusca.AddHours(intervaloHoras);
                return rastreamentos.Where(rh => rh.DataHora <= dataLimite).OrderBy(rh => rh.DataHora).Take(quantidade).ToList();
            }

            // Anterior, and any value other than Posterior or Completo, lands here; with dataBusca
            // 10:00 and intervaloHoras 2 it takes the newest rows from 08:00 onward, newest first.
            var dataInicio = dataBusca.AddHours(-intervaloHoras);
            return rastreamentos.Where(rh => rh.DataHora >= dataInicio).OrderByDescending(rh => rh.DataHora).Take(quantidade).ToList();
        }

        #endregion

        #region Formas e pontos de ônibus

        /// <summary>
        /// formas is a ';'-separated list of shape codes, each loaded once in order of first
        /// appearance with the group of its TAB_VERT_REP_FORMAS row; shapes other than circles
        /// (Tipo 3) also get their coordinates in sequence order. Unknown codes are skipped.
        /// </summary>
        public IEnumerable<Forma> CarregarFormasPlotagemAlarme(string formas)
        {
            // Each distinct code costs one join query, plus one coordinates query for shapes that
            // are not circles.
            var listaRetorno = new List<Forma>();
            var registrosFormas = _servicoBD.CarregarTodos<Forma>().AsQueryable();
            var registrosGruposFormas = _servicoBD.CarregarTodos<TabelaVerticalRepositorioForma>().AsQueryable();

            // Distinct runs on the text before parsing, so "7;7" loads shape 7 once but "7;07"
            // loads it twice. Any part that is not an integer, including an empty part left by a
            // doubled or trailing ';', makes int.Parse throw FormatException.
            foreach (var codigoForma in formas.Split(';').Distinct().Select(int.Parse))
            {
                // When a shape is linked to several groups, the first joined row decides
                // CodigoGrupoEntidade.
                var dadosForma = registrosFormas
                    .Join(registrosGruposFormas, f => f.Codigo, g => g.CodigoForma, (f, g) => new { f, g })
                    .Where(x => x.f.Codigo == codigoForma)
                    .Select(x => new { x.g.CodigoGrupo, x.f.Codigo, x.f.Cor, x.f.Tipo, x.f.CentroLatitude, x.f.CentroLongitude, x.f.Raio })
                    .FirstOrDefault();

                if (dadosForma == null)
                    continue;

                var forma = new Forma
                {
                    Codigo = dadosForma.Codigo,
                    CodigoGrupoEntidade = dadosForma.CodigoGrupo,
                    Cor = dadosForma.Cor,
                    Tipo = dadosForma.Tipo,
                    CentroLatitude = dadosForma.CentroLatitude,
                    CentroLongitude = dadosForma.CentroLongitude,
                    Raio = dadosForma.Raio
                };

                if (forma.Tipo != 3)
                    forma.Coordenadas = _servicoBD.CarregarPorEspecificacoes(OperacaoEspecificacao.CarregarCoordenadas(codigoForma)).OrderBy(c => c.Sequencia).ToList();

                listaRetorno.Add(forma);
            }

            return listaRetorno;
        }

        /// <summary>
        /// The stops of the given links, each with the shape of its entity group (through
        /// TAB_VERT_REP_FORMAS) and the line of its link. A circle (Tipo 3) is placed at its centre;
        /// any other shape at its first coordinate, with all its coordinates listed.
        /// </summary>
        public IEnumerable<PontosOnibusCoordenadas> CarregarPontosOnibusPorEnlaces(List<int> codigosEnlaces)
        {
            // The inner joins drop a stop whose link is missing or whose group has no non-deleted
            // shape; a group with several non-deleted shape rows yields the stop once per shape.
            var pontos = _servicoBD.CarregarTodos<LinhaEnlacePontoOnibus>().AsQueryable().Where(OperacaoDetalhesEspecificacao.CarregarPTOPorEnlaces(codigosEnlaces).Satisfeita());
            var enlaces = _servicoBD.CarregarTodos<LinhaEnlace>().AsQueryable();
            var gruposFormas = _servicoBD.CarregarTodos<TabelaVerticalRepositorioForma>().AsQueryable().Where(g => g.Apagado == "F");
            var formas = _servicoBD.CarregarTodos<Forma>().AsQueryable().Where(f => f.Apagado == "F");

            var registros = (from p in pontos
                             join e in enlaces on p.CodigoEnlace equals e.Codigo
                             join g in gruposFormas on p.CodigoGrupoEntidade equals g.CodigoGrupo
                             join f in formas on g.CodigoForma equals f.Codigo
                             select new
                             {
                                 p.Codigo,
                                 p.CodigoGrupoEntidade,
                                 p.Sequencia,
                                 e.CodigoLinha,
                                 CodigoForma = f.Codigo,
                                 f.Tipo,
                                 f.Raio,
                                 f.Descricao,
                                 f.CentroLatitude,
                                 f.CentroLongitude
                             }).ToList();

            // All coordinates of the found shapes come in one query, with the codes listed as int?
            // for the Contains test on CodigoForma; they are then matched to each stop in memory.
            var codigosFormas = registros.Select(r => (int?)r.CodigoForma).Distinct().ToList();
            var coordenadas = _servicoBD.CarregarTodos<FormaCoordenada>().AsQueryable().Where(c => codigosFormas.Contains(c.CodigoForma)).ToList();

            return registros.Select(r =>
            {
                // Coordinates are sorted by Sequencia, so the first one has the lowest sequence; a
                // non-circle shape with no coordinates gives a null latitude and longitude.
                var coordenadasForma = coordenadas.Where(c => c.CodigoForma == r.CodigoForma).OrderBy(c => c.Sequencia)
                    .Select(c => new Coordenada { Latitude = c.Latitude, Longitude = c.Longitude, Sequencia = c.Sequencia }).ToList();
                var primeira = coordenadasForma.FirstOrDefault();

                // Codigo and CodigoPonto both carry the stop code; a null group, sequence, line or
                // radius becomes 0.
                return new PontosOnibusCoordenadas
                {
                    Codigo = r.Codigo,
                    CodigoPonto = r.Codigo,
                    CodigoGrupoEntidade = r.CodigoGrupoEntidade ?? 0,
                    Sequencia = r.Sequencia ?? 0,
                    CodigoLinha = r.CodigoLinha ?? 0,
                    CodigoForma = r.CodigoForma,
                    Tipo = r.Tipo,
                    Raio = r.Raio ?? 0,
                    Descricao = r.Descricao,
                    Latitude = r.Tipo == 3 ? r.CentroLatitude : primeira?.Latitude,
                    Longitude = r.Tipo == 3 ? r.CentroLongitude : primeira?.Longitude,
                    Coordenadas = coordenadasForma
                };
            }).ToList();
        }

        /// <summary>
        /// The link stop codigoLinhaEnlacePto as a trip stop, with its percentage along the link and
        /// the description of its entity group; the realized times are left for the caller.
        /// </summary>
        public IEnumerable<PontoOnibusTR> CarregarPontosOnibusPorLinha(int codigoLinhaEnlacePto)
        {
            // The left join keeps a stop without a matching group, with a null Descricao, while a
            // group code matching several rows repeats the stop. A code with no stop gives an
            // empty list.
            var pontos = _servicoBD.CarregarTodos<LinhaEnlacePontoOnibus>().AsQueryable().Where(p => p.Codigo == codigoLinhaEnlacePto);
            var grupos = _servicoBD.CarregarTodos<TabelasVerticais>().AsQueryable();

            var registros = (from p in pontos
                             join g in grupos on p.CodigoGrupoEntidade equals g.CodigoGrupo into gruposPonto
                             from g in gruposPonto.DefaultIfEmpty()
                             select new { p.Codigo, p.DistanciaPercentual, g.Descricao }).ToList();

            // A null DistanciaPercentual becomes 0.
            return registros.Select(r => new PontoOnibusTR
            {
                CodigoLinhaEnlacePtoOnibus = r.Codigo,
                DistanciaPercentual = r.DistanciaPercentual ?? 0,
                Descricao = r.Descricao
            }).ToList();
        }

        /// <summary>
        /// Every stop of the active, non-deleted links, with its link attached, so the bridge cache
        /// can key them by line and start and end entity groups.
        /// </summary>
        public IEnumerable<LinhaEnlacePontoOnibusOP> CarregarPontosOnibusPorTerminais()
        {
            // Read without tracking. Only links with Apagado "F" and Ativo "T" are inner-joined,
            // so stops of other links drop out; the group join is a left join, so stops without a
            // group stay, with a null description.
            var pontos = _servicoBD.CarregarTodos<LinhaEnlacePontoOnibus>().AsQueryable().AsNoTracking();
            var enlaces = _servicoBD.CarregarTodos<LinhaEnlace>().AsQueryable().AsNoTracking().Where(e => e.Apagado == "F" && e.Ativo == "T");
            var grupos = _servicoBD.CarregarTodos<TabelasVerticais>().AsQueryable().AsNoTracking();

            var registros = (from p in pontos
                             join e in enlaces on p.CodigoEnlace equals e.Codigo
                             join g in grupos on p.CodigoGrupoEntidade equals g.CodigoGrupo into gruposPonto
                             from g in gruposPonto.DefaultIfEmpty()
                             select new { Ponto = p, Enlace = e, g.Descricao }).ToList();

            // LinhaEnlace holds the whole link entity, so its line and entity groups are reachable
            // from each stop.
            return registros.Select(r => new LinhaEnlacePontoOnibusOP
            {
                Codigo = r.Ponto.Codigo,
                CodigoEnlace = r.Ponto.CodigoEnlace,
                CodigoGrupoEntidade = r.Ponto.CodigoGrupoEntidade,
                DistanciaPercentual = r.Ponto.DistanciaPercentual,
                Distancia = r.Ponto.Distancia,
                Sequencia = r.Ponto.Sequencia,
                Descricao = r.Descricao,
                LinhaEnlace = r.Enlace
            }).ToList();
        }

        #endregion

        #region Filtros

        /// <summary>
        /// The filter lists are built from the active and inactive FCVs, finished ones left out, as
        /// the bridge cache does from its own copy.
        /// </summary>
        public FiltrosDisponiveisOP CarregarFiltrosDisponiveis(List<int> operacoesUsuario, List<int> list, int codigoEmpresa)
        {
            // The ?. keeps a null from the loader as null, and that null is passed to
            // FiltrosDisponiveisOP; null FCVs are skipped.
            var fcvs = CarregarTodasFCVsAtivasInativas()?.Where(f => f != null && !f.Status.Equals(StatusFCV.Finalizada)).ToList();
            return new FiltrosDisponiveisOP(fcvs, operacoesUsuario, list, codigoEmpresa);
        }

        /// <summary>
        /// Filter options for the FCVs finished on the day of data (not cancelled) whose vehicle the
        /// user sees in the company. When the user has lines under codigoVinculacao, only FCVs of
        /// those lines count.
        /// </summary>
        public FiltrosDisponiveisFI CarregarItensPossiveisFiltroFinalizadosPorDia(DateTime data, int codigoUsuario, int codigoVinculacao, int codigoEmpresa)
        {
            // The day runs from midnight of data up to but not including the next midnight: data
            // at 15:40 covers 00:00 that day up to 00:00 the next.
            var dia = data.Date;
            var diaSeguinte = dia.AddDays(1);

            // The user's vehicles and the company's vehicles stay as queries and are composed into
            // the FCV filter as subqueries.
            var veiculosUsuario = _servicoBD.CarregarTodos<VeiculosUsuario>().AsQueryable().Where(vu => vu.CodigoUsuario == codigoUsuario).Select(vu => vu.CodigoVeiculo);
            var veiculos = _servicoBD.CarregarTodos<Contexto.Operacao.Entidades.Veiculo>().AsQueryable().Where(v => v.CodigoEmpresa == codigoEmpresa && veiculosUsuario.Contains(v.Codigo));
            var linhasTabelasVeiculos = _servicoBD.CarregarTodos<LinhaTabelaVeiculo>().AsQueryable();
            // Line codes the user has under codigoVinculacao, materialized for the IN test below.
            var linhasUsuario = _servicoBD.CarregarPorEspecificacoes(OperacaoEspecificacao.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao)).Select(ul => ul.CodigoLinha).ToList();

            // Keeps FCVs with a realized end, Cancelado "F", executed that day and linked to at
            // least one of the vehicles above.
            var fcvs = _servicoBD.CarregarTodos<LinhaTabela>().AsQueryable().AsNoTracking()
                .Where(lt => lt.DataHoraFimRealizado != null && lt.Cancelado == "F" && lt.DataExecucao >= dia && lt.DataExecucao < diaSeguinte)
                .Where(lt => linhasTabelasVeiculos.Any(ltv => ltv.CodigoLinhaTabela == lt.Codigo && veiculos.Any(v => v.Codigo == ltv.CodigoVeiculo)));

            // An empty line list means no line restriction; otherwise FCVs without a line are left
            // out as well.
            if (linhasUsuario.Any())
                fcvs = fcvs.Where(lt => lt.CodigoLinha.HasValue && linhasUsuario.Contains(lt.CodigoLinha.Value));

            var listaFcvs = fcvs.Select(lt => new { lt.Codigo, lt.IdentificadorLinha, lt.DescricaoLinha, lt.IdentificadorTabela }).ToList();
            var codigosFcvs = listaFcvs.Select(lt => lt.Codigo).ToList();

            // Vehicles among the allowed ones that serve any of the selected FCVs.
            var veiculosFcvs = veiculos.Where(v => linhasTabelasVeiculos.Any(ltv => codigosFcvs.Contains(ltv.CodigoLinhaTabela) && ltv.CodigoVeiculo == v.Codigo)).ToList();

            // Distinct triples of entity group, operation and line over the terminals of the
            // selected FCVs; each part is then read on its own for the group, operation and line
            // lists.
            var terminaisFcvs = _servicoBD.CarregarTodos<LinhaTerminal>().AsQueryable().AsNoTracking()
                .Where(t => codigosFcvs.Contains(t.CodigoLinhasTabelas))
                .Select(t => new { t.CodigoGrupoEntidade, t.CodigoOperacao, t.CodigoLinha })
                .Distinct().ToList();

            var codigosGrupos = terminaisFcvs.Select(t => t.CodigoGrupoEntidade).Distinct().ToList();
            var terminais = _servicoBD.CarregarTodos<TabelasVerticais>().AsQueryable().Where(tv => codigosGrupos.Contains(tv.CodigoGrupo)).ToList();

            var codigosOperacoes = terminaisFcvs.Where(t => t.CodigoOperacao.HasValue).Select(t => t.CodigoOperacao.Value).Distinct().ToList();
            var operacoes = CarregarOperacoesPorCodigo(codigosOperacoes).ToList();

            var codigosLinhas = terminaisFcvs.Where(t => t.CodigoLinha.HasValue).Select(t => t.CodigoLinha.Value).Distinct().ToList();
            var linhasOrigens = CarregarLinhas(codigosLinhas).ToList();

            // Drivers are merged by Matricula across FCVs; each name is the Descricao of the first
            // row in its group.
            var motoristas = CarregarMotoristasFcvs(codigosFcvs)
                .GroupBy(m => m.Matricula)
                .Select(g => new MotoristaDisponivelOperacao { Identificador = g.Key, Nome = g.First().Descricao })
                .ToList();

            // Entries without IdentificadorLinha are left out of this list only; they still count
            // for vehicles, terminals and drivers.
            var tabelasLinhas = listaFcvs.Select(lt => new FiltroTabelasLinhas
            {
                Codigo = lt.Codigo,
                IdentificadorLinha = lt.IdentificadorLinha,
                DescricaoLinha = lt.DescricaoLinha,
                IdentificadorTabela = lt.IdentificadorTabela
            }).Where(tl => tl.IdentificadorLinha != null).ToList();

            return new FiltrosDisponiveisFI(veiculosFcvs, terminais, tabelasLinhas, motoristas, operacoes, linhasOrigens);
        }

        #endregion

        #region Cortex

        /// <summary>
        /// SOLICITACAO "POS" lists the positions of vehicle CARRO between the two instants, "INF" its
        /// driver, conductor and line on each trip started in that window. Dates come as
        /// yyyyMMddHHmmss text. The rows are formatted by FormatarResponseAPICortex; no rows give
        /// an empty object.
        /// </summary>
        public string CarregarSolicitacaoCortex(string SOLICITACAO, string CARRO, string dataInicio, string dataFim)
        {
            // Each date must be 14 digits giving year, month, day, hour (24h), minute and second;
            // otherwise ParseExact with the invariant culture throws FormatException before any
            // query runs. The anonymous object supplies @Carro, @DataInicio and @DataFim to
            // Dapper.
            var parametros = new
            {
                Carro = CARRO,
                DataInicio = DateTime.ParseExact(dataInicio, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture),
                DataFim = DateTime.ParseExact(dataFim, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture)
            };

            IEnumerable<IPOSINF> registros;
            if (SOLICITACAO == EnumSolicitacao.POS.Descricao())
            {
                // Positions of the vehicle whose IDENTIFICADOR equals CARRO, with BETWEEN
                // including both bounds, in time order.
                registros = _repositoryDapper.GetList<POS>(@"SELECT V.IDENTIFICADOR AS IDENTIFICADORVEICULO, RH.DATAHORA, RH.LATITUDE, RH.LONGITUDE, RH.VELOCIDADE
                           FROM RASTREAMENTO_HISTORICO RH
                           JOIN VEICULOS V ON V.CODIGO = RH.CODIGOVEICULO
                          WHERE V.IDENTIFICADOR = @Carro AND RH.DATAHORA BETWEEN @DataInicio AND @DataFim
                          ORDER BY RH.DATAHORA", parametros).ToList();
            }
            else if (SOLICITACAO == EnumSolicitacao.INF.Descricao())
            {
                // Trips started in the window on that vehicle, each with the first driver and
                // first conductor by planned entry, plus the line identifier.
                registros = _repositoryDapper.GetList<INF>(@"SELECT LTV.IDENTIFICADOR_VEICULO AS IDENTIFICADORVEICULO, LTV.DATA_HORA_INICIO AS DATAHORA,
                                (SELECT FIRST 1 LM.DESCRICAO_MOTORISTA FROM LINHAS_MOTORISTA LM WHERE LM.CODIGO_LINHAS_TABELAS = LT.CODIGO ORDER BY LM.ENTRADA_PREVISTA) AS MOTORISTA,
                                (SELECT FIRST 1 LC.DESCRICAO_COBRADOR FROM LINHAS_COBRADORES LC WHERE LC.CODIGO_LINHAS_TABELAS = LT.CODIGO ORDER BY LC.ENTRADA_PREVISTA) AS COBRADOR,
                                LT.IDENTIFICADOR_LINHA AS LINHA
                           FROM LINHAS_TABELAS_VEICULOS LTV
                           JOIN LINHAS_TABELAS LT ON LT.CODIGO = LTV.CODIGO_LINHA_TABELA
                          WHERE LTV.IDENTIFICADOR_VEICULO = @Carro AND LTV.DATA_HORA_INICIO BETWEEN @DataInicio AND @DataFim
                          ORDER BY LTV.DATA_HORA_INICIO", parametros).ToList();
            }
            else
                throw new ArgumentException($"Solicitação Cortex desconhecida: {SOLICITACAO}", nameof(SOLICITACAO));

            // No rows gives "{}", so FormatarResponseAPICortex is only called with at least one
            // row.
            return registros.Any() ? FormatarResponseAPICortex(registros) : "{}";
        }

        #endregion
    }
}
