/*
 * Wraps another IOperacaoConsultaServicoDados and answers the FCV list reads, the FCV subset and
 * filter queries, FCV removal and the filter options from the bridge cache, while every other
 * lookup goes to the wrapped service. Both dependencies are stored once by the constructor and
 * read by every later call, so nothing needs to be initialised in a given order. FiltrarFCVs
 * copies the cached FCVs into a fresh list and then narrows it through the private predicates in
 * the Filtros region, one filter at a time. A few service calls are wrapped in try/catch, which
 * logs the exception and returns null or 0 in place of a result. Disposing this object disposes
 * the wrapped service only.
 */
using AutoMapper;
using AutoMapper.Internal;
using Contexto.Comum.Contratos;
using Contexto.Comum.Entidades;
using Dominio.Comum.Contratos.Servicos;
using Dominio.Geral.ObjetoValor.RalriLio;
using Dominio.Geral.ObjetoValor.Graficos;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Contratos.Servicos;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Operacao.Servicos.Dados
{
    /// <summary>
    /// FCV reads, FCV removal and the available filter options are served from the bridge cache.
    /// Every other lookup is passed straight to the wrapped service.
    /// </summary>
    public class OperacaoConsultaServicoDadosCache : IOperacaoConsultaServicoDados
    {
        #region Campos privados

        /// <summary>
        /// Source of every FCV collection, single FCV and filter option served here, and the only
        /// store touched by RemoverFcv. It is assigned once in the constructor and never replaced.
        /// </summary>
        private readonly IOperacaoRalriLioCache _cacheBridge;
        /// <summary>
        /// Receives every call that is not answered from the cache. Dispose(true) disposes it, so
        /// this wrapper ends its lifetime.
        /// </summary>
        private readonly IOperacaoConsultaServicoDados _servico;

        #endregion

        #region Construtor

        /// <summary>
        /// Stores servico and cacheBridge without checking them, so a null dependency shows up only
        /// when a method that reads that field is called, as a NullReferenceException.
        /// </summary>
        public OperacaoConsultaServicoDadosCache(IOperacaoConsultaServicoDados servico, InfraEstrutura.Geral.ICache cache, IOperacaoRalriLioCache cacheBridge)
        {
            _servico = servico;
            _cacheBridge = cacheBridge;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// No disposed flag is kept, so each call to Dispose forwards to _servico.Dispose again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the wrapped service is disposed, and the bridge cache is left alone. From the
            // finalizer disposing is false, so a managed object that may already be finalized is
            // not touched.
            if (disposing)
                _servico.Dispose();
        }

        /// <summary>
        /// Runs Dispose(false), which releases nothing in this class; a subclass overriding
        /// Dispose(bool) can free unmanaged resources on that path.
        /// </summary>
        ~OperacaoConsultaServicoDadosCache()
        {
            Dispose(false);
        }

        #endregion

        #region Métodos publicos

        /// <summary>
        /// The collection comes straight from the cache and is not copied here, unlike FiltrarFCVs,
        /// which maps it into a new list before filtering.
        /// </summary>
        public IEnumerable<FcvOP> CarregarTodasFCVs()
        {
            return _cacheBridge.CarregarFCVs();
        }

        /// <summary>
        /// What an unknown code returns, null or an exception, is decided by the cache method, not
        /// by this wrapper.
        /// </summary>
        public FcvOP CarregarFCV(int codigoFCV)
        {
            return _cacheBridge.CarregarFCV(codigoFCV);
        }

        /// <summary>
        /// The FCV is removed from the bridge cache only, and the wrapped service is not called.
        /// </summary>
        public void RemoverFcv(int fcv)
        {
            _cacheBridge.RemoverFCV(fcv);
        }

        /// <summary>
        /// Paging runs in LINQ over the whole cached collection on each call. A skip of zero or
        /// less starts at the first FCV, and a first of zero or less gives an empty result. The
        /// paged active/inactive overload below hands paging to the cache instead.
        /// </summary>
        public IEnumerable<FcvOP> CarregarTodasFCVsPaginado(int first, int skip)
        {
            // Skip runs before Take, so first 10 and skip 20 return the 21st to 30th FCVs. Note
            // the parameter order: first comes before skip.
            return _cacheBridge.CarregarFCVs().Skip(skip).Take(first);
        }

        public IEnumerable<FcvOP> CarregarTodasFCVsAtivasInativas()
        {
            return _cacheBridge.CarregarFCVsAtivasInativas();
        }

        /// <summary>
        /// first and skip go to the cache in the same order, so the paging rules for this overload
        /// belong to the cache method, not to LINQ here.
        /// </summary>
        public IEnumerable<FcvOP> CarregarTodasFCVsAtivasInativas(int first, int skip)
        {
            return _cacheBridge.CarregarFCVsAtivasInativasPaginadas(first, skip);
        }

        /// <summary>
        /// From here on, unless a comment says otherwise, arguments and results pass through
        /// unchanged, with no caching, copying or error handling in this class.
        /// </summary>
        public Contexto.Operacao.Entidades.Veiculo CarregarVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarVeiculo(codigoVeiculo);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Linha> CarregarLinhas(List<int> codigosLinha)
        {
            return _servico.CarregarLinhas(codigosLinha);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Veiculo> CarregarVeiculos(List<int> codigosVeiculo)
        {
            return _servico.CarregarVeiculos(codigosVeiculo);
        }

        public HistoricoExecucaoFCVQuery CarregarHistoricoExecucaoFCV(int fcv)
        {
            return _servico.CarregarHistoricoExecucaoFCV(fcv);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Veiculo> CarregarTodosVeiculos(int codigoEmpresa)
        {
            return _servico.CarregarTodosVeiculos(codigoEmpresa);
        }

        public IEnumerable<Contexto.Operacao.Entidades.TipoVeiculo> CarregarTodosTiposVeiculos(int codigoEmpresa)
        {
            return _servico.CarregarTodosTiposVeiculos(codigoEmpresa);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Operacoes> CarregarOperacoesPorCodigo(List<int> codigosOperacoes)
        {
            return _servico.CarregarOperacoesPorCodigo(codigosOperacoes);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaEnlace> CarregarLinhasEnlacesPorCodigoLinha(int codigoLinha)
        {
            return _servico.CarregarLinhasEnlacesPorCodigoLinha(codigoLinha);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaTerminalPontoOnibus> CarregarBatidasRFIDS(int codigoTerminal, int codigoPontoOnibus)
        {
            return _servico.CarregarBatidasRFIDS(codigoTerminal, codigoPontoOnibus);
        }

        public IEnumerable<Contexto.Operacao.Entidades.ServicoEventos> CarregarServicosEventosSinoticoTerminais(int campoLinha, int campoServico)
        {
            return _servico.CarregarServicosEventosSinoticoTerminais(campoLinha, campoServico);
        }


        public IEnumerable<LinhaTerminalPontoOnibusOP> CarregarBatidasRFIDSPorFCV(int codigoPontoOnibus, int codigoFCV)
        {
            return _servico.CarregarBatidasRFIDSPorFCV(codigoPontoOnibus, codigoFCV);
        }

        public IEnumerable<PontosOnibusCoordenadas> CarregarPontosOnibusPorEnlaces(List<int> codigosEnlaces)
        {
            return _servico.CarregarPontosOnibusPorEnlaces(codigosEnlaces);
        }


        public IEnumerable<PontoOnibusTR> CarregarPontosOnibusPorLinha(int codigoLinhaEnlacePto)
        {
            return _servico.CarregarPontosOnibusPorLinha(codigoLinhaEnlacePto);
        }

        public IEnumerable<LinhaEnlacePontoOnibusOP> CarregarPontosOnibusPorTerminais()
        {
            return _servico.CarregarPontosOnibusPorTerminais();
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDSPorTerminal(int codigoTerminal)
        {
            return _servico.CarregarBatidasRFIDSPorTerminal(codigoTerminal);
        }

        public DateTime BuscarDataRegistroInferior(int codigoVeiculo, DateTime dataMaxima)
        {
            return _servico.BuscarDataRegistroInferior(codigoVeiculo, dataMaxima);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaMotorista> CarregarMotoristas(int codigoFcv)
        {
            return _servico.CarregarMotoristas(codigoFcv);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaMotorista> CarregarMotoristasFcvs(List<int> codigoFcv)
        {
            return _servico.CarregarMotoristasFcvs(codigoFcv);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaCobrador> CarregarCobradores(int codigoFcv)
        {
            return _servico.CarregarCobradores(codigoFcv);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaCobrador> CarregarCobradoresFcvs(List<int> codigoFcv)
        {
            return _servico.CarregarCobradoresFcvs(codigoFcv);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaTerminal> CarregarLinhasTerminaisFormas(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarLinhasTerminaisFormas(queryOptions);
        }

        public Contexto.Operacao.Entidades.LinhaTabela CarregarLinhasTabelasComRelacionamentos(int codigoFcv)
        {
            return _servico.CarregarLinhasTabelasComRelacionamentos(codigoFcv);
        }

        public IEnumerable<Contexto.Operacao.Entidades.VeiculoAlarme> CarregarVeiculosAlarmesComTerminal(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculosAlarmesComTerminal(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.VeiculoAlarme> CarregarVeiculosAlarmesSemTerminal(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculosAlarmesSemTerminal(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigo(int codigoVeiculoAlarme)
        {
            return _servico.CarregarVeiculosAlarmesInfDinPorCodigo(codigoVeiculoAlarme);
        }

        /// <summary>
        /// ToList runs the service query before returning and turns the result into a List, which
        /// meets the IList return type even if the service returned a lazy sequence.
        /// </summary>
        public IList<Contexto.Operacao.Entidades.VeiculoAlarme> CarregarVeiculosAlarmesPorLinhaTabela(int codigoLinhaTabela, int nivelAcesso)
        {
            return _servico.CarregarVeiculosAlarmesPorLinhaTabela(codigoLinhaTabela, nivelAcesso).ToList();
        }

        /// <summary>
        /// Also materialised with ToList, although the declared return type is only IEnumerable, so
        /// the enlaces are fixed when this method returns.
        /// </summary>
        public IEnumerable<Contexto.Operacao.Entidades.EnlaceDesvio> CarregarEnlacesDesviosPorEnlaces(List<int> codigosEnlaces)
        {
            return _servico.CarregarEnlacesDesviosPorEnlaces(codigosEnlaces).ToList();
        }

        /// <summary>
        /// The service's IList is returned as is, with no ToList, so the caller gets whatever list
        /// instance the service produced.
        /// </summary>
        public IList<Contexto.Operacao.Entidades.LinhaTabela> CarregarLinhasTabelasComAlarmes(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarLinhasTabelasComAlarmes(queryOptions);
        }

        public IEnumerable<Contexto.Comum.Entidades.Operacoes> CarregarOperacoes()
        {
            return _servico.CarregarOperacoes();
        }

        /// <summary>
        /// The four strings, the dates included, are forwarded exactly as received; no parsing or
        /// format check happens in this class.
        /// </summary>
        public string CarregarSolicitacaoCortex(string SOLICITACAO, string CARRO, string dataInicio, string dataFim)
        {
            return _servico.CarregarSolicitacaoCortex(SOLICITACAO, CARRO, dataInicio, dataFim);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaEnlace> CarregarLinhasEnlacesETerminais(int codigoLinha)
        {
            return _servico.CarregarLinhasEnlacesETerminais(codigoLinha);
        }

        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            return _servico.CarregarJustificativas(regraOrigem, codigoEmpresa);
        }

        public Contexto.Operacao.Entidades.AlarmeEvento CarregarAlarmeEvento(int codigoVeiculoAlarme)
        {
            return _servico.CarregarAlarmeEvento(codigoVeiculoAlarme);
        }

        public Contexto.Operacao.Entidades.ContadorAlarmes CarregarContadorAlarmesPorFcvEUsuario(int codigoFcv, int codigoUsuario)
        {
            return _servico.CarregarContadorAlarmesPorFcvEUsuario(codigoFcv, codigoUsuario);
        }

        public IEnumerable<Contexto.Operacao.Entidades.VeiculoAlarme> CarregarAlarmesPorFCV(int codigoFCV)
        {

            // ToList runs the service query here, so the returned list is fixed at call time
            // rather than when it is enumerated.
            return _servico.CarregarAlarmesPorFCV(codigoFCV).ToList();
        }

        /// <summary>
        /// As in the single-FCV version, ToList forces the query at call time. The list of codes,
        /// null or empty included, goes unchanged to the service.
        /// </summary>
        public IEnumerable<Contexto.Operacao.Entidades.VeiculoAlarme> CarregarAlarmesPorFCVs(List<int> codigoFCV)
        {

            return _servico.CarregarAlarmesPorFCVs(codigoFCV).ToList();
        }

        public IEnumerable<FcvOP> CarregarConjuntoFCVs(string codigosFCVs)
        {
            // Null or empty input yields an empty list, not every FCV.
            if (!string.IsNullOrEmpty(codigosFCVs))
            {
                // Split keeps empty entries, so "5,,6" gives "5", "" and "6", and a trailing comma
                // adds an empty code that matches no FCV. For "12,15" the result holds the FCVs
                // whose Codigo prints as 12 or 15.
                string[] codigos = codigosFCVs.Split(',');

                // The query is deferred and reads the cache only when the caller enumerates it.
                // Codes match as text, so "07" does not select FCV 7.
                return _cacheBridge.CarregarFCVs().Where(f => codigos.Contains(f.Codigo.ToString()));
            }

            // A new empty list is built on each call, so a caller that adds to it affects nothing
            // else.
            return new List<FcvOP>();
        }

        /// <summary>
        /// The user's operations, the second code list and the company code are forwarded to the
        /// cache unchanged; how they limit the options is the cache's rule.
        /// </summary>
        public FiltrosDisponiveisOP CarregarFiltrosDisponiveis(List<int> operacoesUsuario, List<int> list, int codigoEmpresa)
        {
            return _cacheBridge.CarregarFiltros(operacoesUsuario, list, codigoEmpresa);
        }

        /// <summary>
        /// Each non-blank argument narrows the result further, so the filters combine with AND. A
        /// null, empty or whitespace argument leaves that filter out, and with all of them blank
        /// every cached FCV is returned. Except for statusFCV and statusAlarmes, each argument is a
        /// comma-separated list of codes matched as text.
        /// </summary>
        public IEnumerable<FcvOP> FiltrarFCVs(string terminais, string linhas, string veiculos, string tabelas, string statusFCV, string statusAlarmes, string tiposAlarmes)
        {
            // Starting from a list rather than null means that when no FCV matches, the caller
            // gets an empty list, not null.
            var listaRetorno = new List<FcvOP>();
            // Filtering works on this separate list, so the reassignments below never change the
            // collection the cache hands out.
            AutoMapper.Mapper.Map(_cacheBridge.CarregarFCVs(), listaRetorno);

            // The filters run in a fixed order: terminais, linhas, veiculos, statusAlarmes,
            // statusFCV, tiposAlarmes, tabelas, which is not the parameter order. Each is an AND,
            // so reordering changes only the work done. The stages use AsParallel without
            // AsOrdered, so the output order need not match the cache order. Example: terminais
            // "3" and veiculos "41,42" keep the FCVs with a terminal in group 3 and then, of
            // those, the ones on vehicle 41 or 42.
            if (!string.IsNullOrWhiteSpace(terminais))
                listaRetorno = listaRetorno.AsParallel().Where(fcv => FiltrarPorTerminais(fcv, terminais)).ToList();
            if (!string.IsNullOrWhiteSpace(linhas))
                listaRetorno = listaRetorno.AsParallel().Where(fcv => FiltrarPorLinhas(fcv, linhas)).ToList();
            if (!string.IsNullOrWhiteSpace(veiculos))
                listaRetorno = listaRetorno.AsParallel().Where(fcv => FiltrarPorTabelasVeiculos(fcv, veiculos)).ToList();
            // statusAlarmes is a single enum value, not a list; an unparsable value removes every
            // FCV here, as FiltrarPorStatusAlarmes shows.
            if (!string.IsNullOrWhiteSpace(statusAlarmes))
                listaRetorno = listaRetorno.AsParallel().Where(fcv => FiltrarPorStatusAlarmes(fcv, statusAlarmes)).ToList();
            // Unlike a blank argument, a non-blank statusFCV that does not parse still filters,
            // keeping only FCVs whose status is the enum's zero value.
            if (!string.IsNullOrWhiteSpace(statusFCV))
                listaRetorno = listaRetorno.AsParallel().Where(fcv => FiltrarPorStatusFCV(fcv, statusFCV)).ToList();
            if (!string.IsNullOrWhiteSpace(tiposAlarmes))
                listaRetorno = listaRetorno.AsParallel().Where(fcv => FiltrarPorTipoAlarme(fcv, tiposAlarmes)).ToList();
            // The table filter runs last, after every other non-blank filter has narrowed the
            // list.
            if (!string.IsNullOrWhiteSpace(tabelas))
                listaRetorno = listaRetorno.AsParallel().Where(fvc => FiltrarPorTabela(fvc, tabelas)).ToList();

            return listaRetorno;
        }


        /// <summary>
        /// Any exception is logged and turned into null, so callers must check for null before
        /// paging.
        /// </summary>
        public ListaPaginada<Fcv> CarregarLinhasTabelasPorDataFinalizacao(Contexto.Operacao.Entidades.FiltroUsuario filtro, int indice, int quantidade, int codigoEmpresa)
        {
            try
            {
                // Only the service call is inside the try, so the log-and-null path covers
                // exceptions thrown by the service itself.
                return _servico.CarregarLinhasTabelasPorDataFinalizacao(filtro, indice, quantidade, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        /// <summary>
        /// Any failure is logged and reported as 0, which the caller cannot tell apart from a real
        /// zero count.
        /// </summary>
        public int QuantidadeLinhasFinalizadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            try
            {
                // dataExecucao is passed on as received, null included; what a null date means is
                // up to the service.
                return _servico.QuantidadeLinhasFinalizadasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return 0;
            }
        }

        /// <summary>
        /// Same contract as above: a failure is logged and returned as 0.
        /// </summary>
        public int QuantidadePlanejadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            try
            {
                return _servico.QuantidadePlanejadasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return 0;
            }
        }

        /// <summary>
        /// Same contract as above: a failure is logged and returned as 0.
        /// </summary>
        public int QuantidadeTrocasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            try
            {
                return _servico.QuantidadeTrocasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return 0;
            }
        }

        /// <summary>
        /// This call has no try/catch, unlike the count methods above, so an exception from the
        /// service reaches the caller.
        /// </summary>
        public FiltrosDisponiveisFI CarregarItensPossiveisFiltroFinalizadosPorDia(DateTime data, int codigoUsuario, int codigoVinculacao, int codigoEmpresa)
        {
            return _servico.CarregarItensPossiveisFiltroFinalizadosPorDia(data, codigoUsuario, codigoVinculacao, codigoEmpresa);
        }

        /// <summary>
        /// Carrega o Terminal de Troca de Operação de Entrada e Terminal de Troca de Operação de Saída de um determinado FCV.
        /// </summary>
        public TerminalTrocaOP CarregarTerminalTrocaPorFCV(int fcv)
        {
            // Any exception is logged and turned into null, so a missing result and a failed
            // lookup look the same to the caller.
            try
            {
                return _servico.CarregarTerminalTrocaPorFCV(fcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return null;
            }
        }

        #endregion

        #region Repassados ao serviço de dados

        /// <summary>
        /// Every method in this region forwards its arguments unchanged and returns the service
        /// result as is, deferred or not, with no ToList and no exception handling.
        /// </summary>
        public IEnumerable<Contexto.Operacao.Entidades.AlarmesMotorista> CarregarAlarmesMotorista(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarAlarmesMotorista(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.CorrecaoLinhaTerminal> CarregarCorrecoesLinhasTerminais(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarCorrecoesLinhasTerminais(queryOptions);
        }

        public IEnumerable<int> CarregarEventoLinha()
        {
            return _servico.CarregarEventoLinha();
        }

        public IEnumerable<Contexto.Operacao.Entidades.Forma> CarregarFormasPlotagemAlarme(string formas)
        {
            return _servico.CarregarFormasPlotagemAlarme(formas);
        }

        /// <summary>
        /// The search condition, the count and the hour interval go to the service unchanged; their
        /// limits and defaults are not checked here.
        /// </summary>
        public IEnumerable<Contexto.Operacao.Entidades.RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intervaloHoras)
        {
            return _servico.CarregarHistoricoAdicional(codigoVeiculo, dataBusca, condicaoBuscaHistorico, quantidade, intervaloHoras);
        }

        public IEnumerable<Contexto.Operacao.Entidades.RastreamentoHistorico> CarregarHistoricoAlarmePorQuantidade(int codigoVeiculo, DateTime dataHoraAlarme, int quantidadeDias, int numeroRegistros)
        {
            return _servico.CarregarHistoricoAlarmePorQuantidade(codigoVeiculo, dataHoraAlarme, quantidadeDias, numeroRegistros);
        }

        public IEnumerable<Contexto.Operacao.Entidades.RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarHistoricoContextoFcv(codigoVeiculo, dataInicio, dataFim);
        }

        public IEnumerable<Contexto.Operacao.Entidades.RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            return _servico.CarregarHistoricoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);
        }

        public IEnumerable<Contexto.Operacao.Entidades.RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            return _servico.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
        }

        public IEnumerable<Contexto.Operacao.Entidades.RastreamentoHistorico> CarregarRastreamentosHistoricos(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarRastreamentosHistoricos(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaEnlace> CarregarItinerarioEnlaces(int codigoLinha, int codigoGrupoEntidade)
        {
            return _servico.CarregarItinerarioEnlaces(codigoLinha, codigoGrupoEntidade);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerarios(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarLinhasEnlacesComEnlacesItinerarios(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerariosList(string codigosLinhas)
        {
            return _servico.CarregarLinhasEnlacesComEnlacesItinerariosList(codigosLinhas);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Justificativas> CarregarJustificativasOData(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarJustificativasOData(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaCobrador> CarregarLinhasCobradores(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarLinhasCobradores(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaMotorista> CarregarLinhasMotoristas(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarLinhasMotoristas(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaMotorista> CarregarLinhasMotoristasPorFcv(int codigoFCV)
        {
            return _servico.CarregarLinhasMotoristasPorFcv(codigoFCV);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaEntidade> CarregarLinhasEntidades(IList<string> linhasEGruposDictonary)
        {
            return _servico.CarregarLinhasEntidades(linhasEGruposDictonary);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaEntidade> CarregarLinhasEntidadesOData(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarLinhasEntidadesOData(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            return _servico.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
        }

        public IEnumerable<Contexto.Operacao.Entidades.LinhaTerminal> CarregarLinhasTerminais(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarLinhasTerminais(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Operacoes> CarregarOperacoesOData(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarOperacoesOData(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Periodo> CarregarPeriodos(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarPeriodos(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Rotograma> CarregarRotogramas(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarRotogramas(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.TipoVeiculo> CarregarTiposVeiculos(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarTiposVeiculos(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicao(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculoUltimaPosicao(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.VeiculoAlarme> CarregarVeiculosAlarmes(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculosAlarmes(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Veiculo> CarregarVeiculosComEmpresa(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculosComEmpresa(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.Veiculo> CarregarVeiculosComTipo(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVeiculosComTipo(queryOptions);
        }

        public IEnumerable<Contexto.Operacao.Entidades.VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            return _servico.CarregarVinculosConvocacoesAlarmes(queryOptions);
        }

        /// <summary>
        /// The service's List is returned without a copy, so a caller that changes it changes the
        /// list the service handed out.
        /// </summary>
        public List<int> CarregarTerminaisExclusao()
        {
            return _servico.CarregarTerminaisExclusao();
        }

        public bool ExisteConvocacaoParaAlarme(IEnumerable<string> codigos)
        {
            return _servico.ExisteConvocacaoParaAlarme(codigos);
        }

        /// <summary>
        /// Unlike RemoverFcv, which touches only the bridge cache, this removal goes to the wrapped
        /// service and returns its result, and the bridge cache is not updated here.
        /// </summary>
        public bool RemoverFcvsControle(int fcv)
        {
            return _servico.RemoverFcvsControle(fcv);
        }

        #endregion

        #region Filtros

        private bool FiltrarPorTerminais(FcvOP fcv, string terminais)
        {
            // Codes are compared as strings without trimming, so "3,7" matches group 7 but "3, 7"
            // yields " 7" and does not. The string is split again for every terminal of every FCV.
            return fcv.TerminaisTR.Any(t => terminais.Split(',').Contains(t.CodigoGrupoEntidade.ToString()));
        }

        /// <summary>
        /// Each FCV has one line code, checked against the split list. Example: "10,20" keeps an
        /// FCV with CodigoLinha 20, but " 20" after a space does not match. The list is split again
        /// for every FCV.
        /// </summary>
        private bool FiltrarPorLinhas(FcvOP fcv, string linhas)
        {
            return linhas.Split(',').Contains(fcv.CodigoLinha.ToString());
        }

        /// <summary>
        /// When a vehicle filter is given, each FCV must have a Veiculo. A null one throws here,
        /// and inside the parallel query of FiltrarFCVs the exception arrives wrapped in an
        /// AggregateException.
        /// </summary>
        private bool FiltrarPorTabelasVeiculos(FcvOP fcv, string veiculos)
        {
            return veiculos.Split(',').Contains(fcv.Veiculo.CodigoVeiculo.ToString());
        }

        private bool FiltrarPorTabela(FcvOP fcv, string tabela)
        {
            // IdentificadorTabela is compared as is, so the match is exact and case-sensitive.
            return tabela.Split(',').Contains(fcv.IdentificadorTabela);
        }

        private bool FiltrarPorTipoAlarme(FcvOP fcv, string tiposAlarmes)
        {
            // Alarms without a RegraOrigem never match, so an FCV whose alarms all lack one is
            // dropped by any non-blank type list.
            return fcv.VeiculosAlarmes.Any(v => v.RegraOrigem != null && tiposAlarmes.Split(',').Contains(v.RegraOrigem.Value.ToString()));
        }

        /// <summary>
        /// Example: "Pendentes" keeps FCVs with QtdAlarmesPendentes above 0, and "SemAlarmes" keeps
        /// those whose ComAlarmes is false. A comma-separated value such as "Pendentes,Validos" is
        /// parsed as the bitwise OR of those members, not as a list, so at most one branch is
        /// taken.
        /// </summary>
        private bool FiltrarPorStatusAlarmes(FcvOP fcv, string statusAlarmes)
        {
            // When parsing fails, TryParse sets the out value to the enum's zero value and
            // overwrites this initial Nenhum. Names match case-sensitively, and a numeric string
            // is also accepted.
            FiltroStatusAlarmes enuStatusAlarmes = FiltroStatusAlarmes.Nenhum;
            Enum.TryParse(statusAlarmes, out enuStatusAlarmes);

            // A value that maps to none of the four handled states, Nenhum included, ends in false
            // and so removes every FCV.
            if (enuStatusAlarmes.Equals(FiltroStatusAlarmes.Pendentes))
                return fcv.QtdAlarmesPendentes > 0;
            else if (enuStatusAlarmes.Equals(FiltroStatusAlarmes.Validos))
                return fcv.QtdAlarmesValidos > 0;
            else if (enuStatusAlarmes.Equals(FiltroStatusAlarmes.ComAlarmes))
                return fcv.ComAlarmes;
            else if (enuStatusAlarmes.Equals(FiltroStatusAlarmes.SemAlarmes))
                return !fcv.ComAlarmes;

            return false;
        }

        /// <summary>
        /// statusFCV holds one StatusFCV name or its numeric value, not a list; the FCVs kept are
        /// those whose Status equals the parsed value. new StatusFCV() is the zero value, the same
        /// one TryParse writes when parsing fails.
        /// </summary>
        private bool FiltrarPorStatusFCV(FcvOP fcv, string statusFCV)
        {
            StatusFCV enuStatusfcv = new StatusFCV();

            // If statusFCV does not parse, the enum's zero value is used. The filter then keeps
            // only FCVs with that status instead of being skipped.
            Enum.TryParse(statusFCV, out enuStatusfcv);

            return fcv.Status.Equals(enuStatusfcv);
        }

        #endregion
    }
}
