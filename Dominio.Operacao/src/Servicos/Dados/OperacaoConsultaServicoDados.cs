/*
 * Read-side data access for the operation module, forwarding each query to one of three back ends
 * and shielding callers from exceptions. The constructor builds a database helper from the
 * injected entity query service and Dapper repository, then builds a cache helper on top of that
 * database helper, so cached reads can fall through to the same database objects. Most methods
 * pass their arguments unchanged to the cache helper, the database helper, or the generic entity
 * service for OData and specification queries. Interval history reads run their own SQL through
 * Dapper, and almost every public method logs failures and returns an empty or default value
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using Contexto.Operacao.DB;
using Contexto.Operacao.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Operacao.Servicos.Dados
{
    /// <summary>
    /// Each public member either forwards to a helper or runs a small query itself. All of them
    /// share the three back ends created in the constructor, so disposing an instance affects every
    /// method afterwards.
    /// </summary>
    [ActiveClassUnityDados]
    public class OperacaoConsultaServicoDados : IOperacaoConsultaServicoDados
    {

        #region Atributos

        /// <summary>
        /// Not readonly because Dispose sets it to null. The same instance is also handed to
        /// _tempoRealServicoBD, so the generic OData and specification reads here and the database
        /// helper reach data through one shared service.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoOperacao> _servicoBD;
        /// <summary>
        /// Built in the constructor from _servicoBD and _repositoryDapper, and also passed into
        /// _tempoRealServicoCache, so it is reached both directly and through the cache helper.
        /// </summary>
        private readonly OperacaoConsultaServicoDadosBD _tempoRealServicoBD;
        /// <summary>
        /// Wraps _tempoRealServicoBD together with the injected cache and cache bridge. Most public
        /// reads go through this object rather than straight to the database helper.
        /// </summary>
        private readonly OperacaoConsultaServicoDadosCache _tempoRealServicoCache;
        /// <summary>
        /// Used by the database helper and directly by CarregarHistoricoPorIntervalo for the
        /// parameterised history SQL.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        #endregion

        #region Construtores

        /// <summary>
        /// Construction order matters: the database helper must exist before the cache helper,
        /// because the cache helper receives it as its underlying source. The injected cache and
        /// cache bridge are not kept as fields; only the cache helper holds them.
        /// </summary>
        public OperacaoConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoOperacao> servicoBD, ICache servicocache, IOperacaoRalriLioCache cacheBridge, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _repositoryDapper = repositoryDapper;
            _tempoRealServicoBD = new OperacaoConsultaServicoDadosBD(_servicoBD, _repositoryDapper);
            _tempoRealServicoCache = new OperacaoConsultaServicoDadosCache(_tempoRealServicoBD, servicocache, cacheBridge);
        }


        #endregion

        #region Destrutores

        /// <summary>
        /// Standard dispose pattern: releases both helpers once, then tells the runtime not to run
        /// the finalizer, since nothing is left for it to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Reached with false only from the finalizer. Nothing is released on that path,
            // because the helpers may already have been finalized.
            if (!disposing) return;

            // The database helper is disposed before the cache helper that wraps it. The injected
            // entity service is not disposed here, only detached below.
            _tempoRealServicoBD.Dispose();
            _tempoRealServicoCache.Dispose();

            // After this, every method that calls _servicoBD directly gets a
            // NullReferenceException. Inside a try block that exception is logged and turned into
            // the empty or default result.
            _servicoBD = null;
        }

        /// <summary>
        /// Calls Dispose(false), which returns at once, so an instance that is never disposed does
        /// not release its helpers from the finalizer.
        /// </summary>
        ~OperacaoConsultaServicoDados()
        {
            Dispose(false);
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Reads straight from the database helper, not the cache. The start and end dates are
        /// passed unchanged, so the helper alone decides whether the range bounds are inclusive.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio,
                                                                            DateTime dataHoraFim)
        {
            try
            {
                return _tempoRealServicoBD.CarregarHistoricoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);
            }
            catch (Exception ex)
            {
                // Every catch in this class logs and returns a harmless value. A caller cannot
                // tell a failed query from a genuinely empty one, so an empty result is not proof
                // that no data exists.
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Counter read from the cache helper. On failure this returns null rather than an empty
        /// counter, so callers must check for null before using the result.
        /// </summary>
        public ContadorAlarmes CarregarContadorAlarmesPorFcvEUsuario(int codigoFcv, int codigoUsuario)
        {
            try
            {
                return _tempoRealServicoCache.CarregarContadorAlarmesPorFcvEUsuario(codigoFcv, codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Full FCV list from the cache helper. Any exception becomes an empty list.
        /// </summary>
        public IEnumerable<FcvOP> CarregarTodasFCVs()
        {
            try
            {
                return _tempoRealServicoCache.CarregarTodasFCVs();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<FcvOP>();
            }
        }

        public FcvOP CarregarFCV(int codigoFCV)
        {
            try
            {
                return _tempoRealServicoCache.CarregarFCV(codigoFCV);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<VeiculoAlarme> CarregarAlarmesPorFCV(int codigoFCV)
        {
            try
            {
                return _tempoRealServicoCache.CarregarAlarmesPorFCV(codigoFCV);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAlarme>();
            }
        }

        /// <summary>
        /// The list of codes is forwarded as is. A null list or an empty list is handled only by
        /// the cache helper, and if that throws, the result here is an empty list.
        /// </summary>
        public IEnumerable<VeiculoAlarme> CarregarAlarmesPorFCVs(List<int> codigoFCV)
        {
            try
            {
                return _tempoRealServicoCache.CarregarAlarmesPorFCVs(codigoFCV);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAlarme>();
            }
        }

        /// <summary>
        /// The codes arrive as one string and are forwarded unparsed. Only the cache helper
        /// interprets the format.
        /// </summary>
        public IEnumerable<FcvOP> CarregarConjuntoFCVs(string codigosFCVs)
        {
            try
            {
                return _tempoRealServicoCache.CarregarConjuntoFCVs(codigosFCVs);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<FcvOP>();
            }
        }

        /// <summary>
        /// Unlike most members, this has no try/catch, so cache or database exceptions reach the
        /// caller unchanged.
        /// </summary>
        public Veiculo CarregarVeiculo(int codigoVeiculo)
        {
            return _tempoRealServicoCache.CarregarVeiculo(codigoVeiculo);
        }

        /// <summary>
        /// No try/catch, like CarregarVeiculo. Failures propagate instead of producing an empty
        /// list.
        /// </summary>
        public IEnumerable<Veiculo> CarregarVeiculos(List<int> codigosVeiculo)
        {
            return _tempoRealServicoCache.CarregarVeiculos(codigosVeiculo);
        }

        /// <summary>
        /// Returns null on failure, not an empty filter object.
        /// </summary>
        public FiltrosDisponiveisOP CarregarFiltrosDisponiveis(List<int> operacoesUsuario, List<int> servicosUsuario, int codigoEmpresa)
        {
            try
            {
                return _tempoRealServicoCache.CarregarFiltrosDisponiveis(operacoesUsuario, servicosUsuario, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// All seven filter strings are passed untouched to the cache helper. Empty or null filters
        /// mean whatever the helper makes of them.
        /// </summary>
        public IEnumerable<FcvOP> FiltrarFCVs(string terminais, string linhas, string veiculos, string tabelas,
                                    string statusFCV, string statusAlarmes, string tiposAlarmes)
        {
            try
            {
                return _tempoRealServicoCache.FiltrarFCVs(terminais, linhas, veiculos, tabelas, 
                                                            statusFCV, statusAlarmes, tiposAlarmes);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<FcvOP>();
            }
        }

        #region Otimização EF

        /// <summary>
        /// Bypasses both helpers and runs a specification through the generic entity service, so
        /// this result is never cached by this class.
        /// </summary>
        public IEnumerable<LinhaMotorista> CarregarLinhasMotoristasPorFcv(int codigoFCV)
        {
            try
            {
                // The specification is built from the FCV code alone. The entity service evaluates
                // it inside this try, so errors raised while the query is being prepared are
                // caught here.
                var especificacao = OperacaoEspecificacao.CarregarLinhaMotoristaPorFCV(codigoFCV);
                return _servicoBD.CarregarPorEspecificacoes(especificacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaMotorista>();
            }
        }

        /// <summary>
        /// Database read scoped to one company code, with no cache layer in between.
        /// </summary>
        public IEnumerable<Veiculo> CarregarTodosVeiculos(int codigoEmpresa)
        {
            try
            {
                return _tempoRealServicoBD.CarregarTodosVeiculos(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Veiculo>();
            }
        }

        public IEnumerable<TipoVeiculo> CarregarTodosTiposVeiculos(int codigoEmpresa)
        {
            try
            {
                return _tempoRealServicoBD.CarregarTodosTiposVeiculos(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<TipoVeiculo>();
            }
        }

        /// <summary>
        /// Served through the cache helper, whereas CarregarLinhasEnlacesETerminais and
        /// CarregarItinerarioEnlaces below read the same kind of entity from the database helper.
        /// </summary>
        public IEnumerable<LinhaEnlace> CarregarLinhasEnlacesPorCodigoLinha(int codigoLinha)
        {
            try
            {
                return _tempoRealServicoCache.CarregarLinhasEnlacesPorCodigoLinha(codigoLinha);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaEnlace>();
            }
        }

        #endregion

        #region Server Side

        public IEnumerable<ServicoEventos> CarregarServicosEventosSinoticoTerminais(int campoLinha, int campoServico)
        {
            try
            {
                return _tempoRealServicoCache.CarregarServicosEventosSinoticoTerminais(campoLinha, campoServico);
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return new List<ServicoEventos>();
            }
        }

        #endregion

        #region Server Side Tempo Real

        /// <summary>
        /// first and skip are forwarded in that order. Their exact paging meaning is defined by the
        /// cache helper.
        /// </summary>
        public IEnumerable<FcvOP> CarregarTodasFCVsPaginado(int first, int skip)
        {
            try
            {
                return _tempoRealServicoCache.CarregarTodasFCVsPaginado(first, skip);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<FcvOP>();
            }
        }

        /// <summary>
        /// Unpaged overload. The paged overload below uses the same cache entry point with the two
        /// paging arguments added.
        /// </summary>
        public IEnumerable<FcvOP> CarregarTodasFCVsAtivasInativas()
        {
            try
            {
                return _tempoRealServicoCache.CarregarTodasFCVsAtivasInativas();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<FcvOP>();
            }
        }

        public IEnumerable<FcvOP> CarregarTodasFCVsAtivasInativas(int first, int skip)
        {
            try
            {
                return _tempoRealServicoCache.CarregarTodasFCVsAtivasInativas(first, skip);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<FcvOP>();
            }
        }

        #endregion

        #region Test Cache

        /// <summary>
        /// Line lookup by a list of codes through the cache helper. An exception yields an empty
        /// list.
        /// </summary>
        public IEnumerable<Linha> CarregarLinhas(List<int> codigosLinha)
        {
            try
            {
                return _tempoRealServicoCache.CarregarLinhas(codigosLinha);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Linha>();
            }
        }

        public IEnumerable<Operacoes> CarregarOperacoesPorCodigo(List<int> codigosOperacoes)
        {
            try
            {
                return _tempoRealServicoCache.CarregarOperacoesPorCodigo(codigosOperacoes);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Operacoes>();
            }
        }

        #endregion

        /// <summary>
        /// Returns 0 on failure, which callers cannot tell apart from a real count of zero. The
        /// same applies to the two counting methods that follow.
        /// </summary>
        public int QuantidadeLinhasFinalizadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            try
            {
                return _tempoRealServicoCache.QuantidadeLinhasFinalizadasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return 0;
            }
        }

        public Int32 QuantidadePlanejadasPorFiltroUsuario(Int32 codigoUsuario, Int32 codigoEmpresa, DateTime? dataExecucao)
        {
            try
            {
                return _tempoRealServicoCache.QuantidadePlanejadasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return 0;
            }
        }

        public int QuantidadeTrocasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            try
            {
                return _tempoRealServicoCache.QuantidadeTrocasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Paged result from the cache helper. On failure this returns null instead of an empty
        /// page, so callers must check for null.
        /// </summary>
        public ListaPaginada<Fcv> CarregarLinhasTabelasPorDataFinalizacao(FiltroUsuario filtro, int indice, int quantidade, Int32 codigoEmpresa)
        {
            try
            {
                return _tempoRealServicoCache.CarregarLinhasTabelasPorDataFinalizacao(filtro, indice, quantidade, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Null on failure. Otherwise the filter options are built by the cache helper for the
        /// given day, user, binding code and company.
        /// </summary>
        public FiltrosDisponiveisFI CarregarItensPossiveisFiltroFinalizadosPorDia(DateTime data, int codigoUsuario, int codigoVinculacao, Int32 codigoEmpresa)
        {
            try
            {
                return _tempoRealServicoCache.CarregarItensPossiveisFiltroFinalizadosPorDia(data, codigoUsuario, codigoVinculacao, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<LinhaTerminalPontoOnibus> CarregarBatidasRFIDS(int codigoTerminal, int codigoPontoOnibus)
        {
            try
            {
                return _tempoRealServicoCache.CarregarBatidasRFIDS(codigoTerminal, codigoPontoOnibus);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaTerminalPontoOnibus>();
            }
        }

        public IEnumerable<PontosOnibusCoordenadas> CarregarPontosOnibusPorEnlaces(List<int> codigosEnlaces)
        {
            try
            {
                return _tempoRealServicoCache.CarregarPontosOnibusPorEnlaces(codigosEnlaces);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<PontosOnibusCoordenadas>();
            }
        }

        #region Planejamento Dinâmico

        public IEnumerable<LinhaTerminalPontoOnibusOP> CarregarBatidasRFIDSPorFCV(int codigoPontoOnibus, int codigoFCV)
        {
            try
            {
                return _tempoRealServicoCache.CarregarBatidasRFIDSPorFCV(codigoPontoOnibus, codigoFCV);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaTerminalPontoOnibusOP>();
            }
        }

        public IEnumerable<PontoOnibusTR> CarregarPontosOnibusPorLinha(int codigoLinhaEnlacePto)
        {
            try
            {
                return _tempoRealServicoCache.CarregarPontosOnibusPorLinha(codigoLinhaEnlacePto);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<PontoOnibusTR>();
            }
        }

        public IEnumerable<LinhaEnlacePontoOnibusOP> CarregarPontosOnibusPorTerminais()
        {
            try
            {
                return _tempoRealServicoCache.CarregarPontosOnibusPorTerminais();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaEnlacePontoOnibusOP>();
            }
        }

        #endregion

        #endregion

        #region Server OData

        public IEnumerable<LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDSPorTerminal(int codigoTerminal)
        {
            try
            {
                return _tempoRealServicoCache.CarregarBatidasRFIDSPorTerminal(codigoTerminal);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaTerminalPontoOnibusRFID>();
            }
        }

        /// <summary>
        /// On failure the input dataMaxima itself is returned. A caller therefore receives the
        /// upper bound it passed in, which cannot be told apart from a real record at exactly that
        /// time.
        /// </summary>
        public DateTime BuscarDataRegistroInferior(int codigoVeiculo, DateTime dataMaxima)
        {
            try
            {
                return _tempoRealServicoCache.BuscarDataRegistroInferior(codigoVeiculo, dataMaxima);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return dataMaxima;
            }
        }

        /// <summary>
        /// Database read without the cache. Failures give an empty list.
        /// </summary>
        public IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            try
            {
                return _tempoRealServicoBD.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<UsuarioLinhas>();
            }
        }

        /// <summary>
        /// The number of most recent records is chosen by quantidade and applied by the database
        /// helper.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            try
            {
                return _tempoRealServicoBD.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAlarmePorQuantidade(int codigoVeiculo, DateTime dataHoraAlarme, int quantidadeDias, int numeroRegistros)
        {
            try
            {
                return _tempoRealServicoBD.CarregarHistoricoAlarmePorQuantidade(codigoVeiculo, dataHoraAlarme, quantidadeDias, numeroRegistros);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Generic OData read: the query options are applied by the entity service, with no cache
        /// and no extra filtering here. Most of the OData methods below follow this same shape.
        /// </summary>
        public IEnumerable<VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicao(ODataQueryOptions queryOptions)
        {
            try
            {
                // The returned sequence may be deferred by the entity service. If it is enumerated
                // after this method returns, an error raised then is not caught by this block.
                return _servicoBD.CarregarPorODataQuery<VeiculoUltimaPosicao>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoUltimaPosicao>();
            }
        }

        public IEnumerable<LinhaMotorista> CarregarMotoristas(int codigoFcv)
        {
            try
            {
                return _tempoRealServicoCache.CarregarMotoristas(codigoFcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaMotorista>();
            }
        }

        public IEnumerable<LinhaMotorista> CarregarMotoristasFcvs(List<int> codigoFcv)
        {
            try
            {
                return _tempoRealServicoCache.CarregarMotoristasFcvs(codigoFcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaMotorista>();
            }
        }

        public IEnumerable<LinhaCobrador> CarregarCobradores(int codigoFcv)
        {
            try
            {
                return _tempoRealServicoCache.CarregarCobradores(codigoFcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaCobrador>();
            }
        }

        public IEnumerable<LinhaCobrador> CarregarCobradoresFcvs(List<int> codigoFcv)
        {
            try
            {
                return _tempoRealServicoCache.CarregarCobradoresFcvs(codigoFcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaCobrador>();
            }
        }

        /// <summary>
        /// Unlike the plain OData reads, this one passes the options to the cache helper, so
        /// caching decides how they are applied.
        /// </summary>
        public IEnumerable<LinhaTerminal> CarregarLinhasTerminaisFormas(ODataQueryOptions queryOptions)
        {
            try
            {
                return _tempoRealServicoCache.CarregarLinhasTerminaisFormas(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaTerminal>();
            }
        }

        /// <summary>
        /// Same OData read as above, but the LinhasEnlacesItinerarios selector is also passed to
        /// CarregarPorODataQuery alongside the options.
        /// </summary>
        public IEnumerable<LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerarios(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<LinhaEnlace>(queryOptions, x => x.LinhasEnlacesItinerarios);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaEnlace>();
            }
        }

        /// <summary>
        /// No try/catch. Errors from the database helper propagate, and the codes string is
        /// forwarded unparsed.
        /// </summary>
        public IEnumerable<LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerariosList(string codigosLinhas)
        {
            return _tempoRealServicoBD.CarregarLinhasEnlacesComEnlacesItinerariosList(codigosLinhas);

        }

        /// <summary>
        /// Single FCV lookup through the cache helper. Null on failure.
        /// </summary>
        public LinhaTabela CarregarLinhasTabelasComRelacionamentos(int codigoFcv)
        {
            try
            {
                return _tempoRealServicoCache.CarregarLinhasTabelasComRelacionamentos(codigoFcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<RastreamentoHistorico>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// OData options routed through the cache helper, as is the companion
        /// CarregarVeiculosAlarmesSemTerminal below. The plain CarregarVeiculosAlarmes reads the
        /// same entity through the generic service instead.
        /// </summary>
        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmesComTerminal(ODataQueryOptions queryOptions)
        {
            try
            {
                return _tempoRealServicoCache.CarregarVeiculosAlarmesComTerminal(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAlarme>();
            }
        }

        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<VeiculoAlarme>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAlarme>();
            }
        }

        /// <summary>
        /// Null when the database helper fails, so a null result does not mean the alarm has no
        /// event.
        /// </summary>
        public AlarmeEvento CarregarAlarmeEvento(int codigoVeiculoAlarme)
        {
            try
            {
                return _tempoRealServicoBD.CarregarAlarmeEvento(codigoVeiculoAlarme);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmesSemTerminal(ODataQueryOptions queryOptions)
        {
            try
            {
                return _tempoRealServicoCache.CarregarVeiculosAlarmesSemTerminal(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAlarme>();
            }
        }

        public IEnumerable<LinhaMotorista> CarregarLinhasMotoristas(ODataQueryOptions queryOptions)
        {
            try
            {

                return _servicoBD.CarregarPorODataQuery<LinhaMotorista>(queryOptions);
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaMotorista>();
            }

        }

        public IEnumerable<LinhaCobrador> CarregarLinhasCobradores(ODataQueryOptions queryOptions)
        {
            try
            {

                return _servicoBD.CarregarPorODataQuery<LinhaCobrador>(queryOptions);
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaCobrador>();
            }

        }

        /// <summary>
        /// Same Veiculo OData read as CarregarVeiculosComTipo, except that the Empresa selector is
        /// passed as the extra argument.
        /// </summary>
        public IEnumerable<Veiculo> CarregarVeiculosComEmpresa(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<Veiculo>(queryOptions, t => t.Empresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Veiculo>();
            }

        }

        /// <summary>
        /// The only OData read that materialises its result inside the try block.
        /// </summary>
        public IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions)
        {
            try
            {
                var retorno = _servicoBD.CarregarPorODataQuery<Justificativas>(queryOptions);
                // ToList runs the query here, so execution errors are caught and logged. Without
                // it they would surface later, in the caller's enumeration.
                return retorno.ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Justificativas>();
            }
        }

        public IEnumerable<Periodo> CarregarPeriodos(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<Periodo>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Periodo>();
            }

        }

        public IEnumerable<AlarmesMotorista> CarregarAlarmesMotorista(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<AlarmesMotorista>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<AlarmesMotorista>();
            }
        }

        public IEnumerable<CorrecaoLinhaTerminal> CarregarCorrecoesLinhasTerminais(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<CorrecaoLinhaTerminal>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<CorrecaoLinhaTerminal>();
            }
        }

        /// <summary>
        /// Returns one vehicle's history between dataInicio and dataFim, with both bounds
        /// inclusive. For example, with 08:00 and 09:00, a record at exactly 09:00 is kept.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            try
            {
                // All RastreamentoHistorico records are requested from the entity service. The
                // vehicle and date filter is applied afterwards on the resulting queryable.
                var registrosHistorico = _servicoBD.CarregarTodos<RastreamentoHistorico>().AsQueryable();
                // The Where is deferred, so the filter runs when the caller enumerates, after this
                // try block has exited.
                return registrosHistorico.Where(v => v.CodigoVeiculo.Equals(codigoVeiculo) && v.DataHora >= dataInicio && v.DataHora <= dataFim);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Dispatches on the search condition. Completo collects records on both sides of
        /// dataBusca; any other value searches one side only. This method has no try block itself,
        /// but both branches catch their own errors.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intervaloHoras)
        {
            return condicaoBuscaHistorico.Equals(CondicaoBuscaHistorico.Completo) ? CarregarHistoricoCompleto(codigoVeiculo, dataBusca, quantidade, intervaloHoras) : CarregarHistoricoIncompleto(codigoVeiculo, dataBusca, condicaoBuscaHistorico, quantidade, intervaloHoras);
        }

        /// <summary>
        /// Builds a window around dataBusca. It takes up to quantidade records before the date
        /// (including the record exactly at it) and up to quantidade after it, so the result can
        /// hold as many as 2 × quantidade records.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarHistoricoCompleto(int codigoVeiculo, DateTime dataBusca, int quantidade, int intervaloHoras)
        {
            try
            {
                var listaRetorno = new List<RastreamentoHistorico>();
                // incluiData is true only here, so a record stamped exactly at dataBusca lands in
                // the "before" half. The "after" half uses a strict greater-than, so that record
                // is never counted twice.
                listaRetorno.AddRange(CarregarHistoricoPorIntervalo(codigoVeiculo, dataBusca, quantidade, intervaloHoras, CondicaoBuscaHistorico.Anterior, true).Take(quantidade));
                listaRetorno.AddRange(CarregarHistoricoPorIntervalo(codigoVeiculo, dataBusca, quantidade, intervaloHoras, CondicaoBuscaHistorico.Posterior).Take(quantidade));

                // Both halves are merged and sorted ascending. Example: dataBusca 10:00,
                // intervaloHoras 2, quantidade 3 gives the three latest records from 08:00 to
                // 10:00 and the three earliest after 10:00 up to 12:00, returned in time order.
                return listaRetorno.OrderBy(x => x.DataHora).ToList();
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Used for any condition other than Completo. An unsupported value makes
        /// CarregarHistoricoPorIntervalo throw, and this catch turns that into an empty list.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarHistoricoIncompleto(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intervaloHoras)
        {
            try
            {
                // The switch and the repository call run eagerly inside
                // CarregarHistoricoPorIntervalo, so their errors are caught here. Only the Take
                // wrapper is deferred.
                return CarregarHistoricoPorIntervalo(codigoVeiculo, dataBusca, quantidade, intervaloHoras, condicaoBuscaHistorico).Take(quantidade);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Builds one side of a history window and queries it with Dapper. The variable orderBy
        /// holds both the time condition and the ORDER BY clause, and that fragment is spliced into
        /// the SQL text.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarHistoricoPorIntervalo(int codigoVeiculo, DateTime data, int quantidade, int intervaloHoras, CondicaoBuscaHistorico condBuscaHistorico, bool incluiData = false)
        {
            DateTime dataIntervalo;
            string orderBy;

            // Only Anterior and Posterior are handled. The direction sets both the far end of the
            // window and the sort order, so that the first rows are always the ones closest to
            // data.
            switch (condBuscaHistorico)
            {
                case CondicaoBuscaHistorico.Anterior:
                    // Looks back intervaloHoras from data. With intervaloHoras 0 the window
                    // shrinks to data itself, and it returns rows only when incluiData allows the
                    // equality.
                    dataIntervalo = data.AddHours(-intervaloHoras);
                    // String.Format inserts only "=" or nothing, producing either "<= @DataHora"
                    // or "< @DataHora". Sorting descending makes the newest records before data
                    // come first.
                    orderBy = string.Format(@"DATAHORA >= @DataHoraIntervalo AND DATAHORA <{0} @DataHora
                            ORDER BY DATAHORA DESC", incluiData ? "=" : string.Empty);
                    break;
                case CondicaoBuscaHistorico.Posterior:
                    // Looks forward intervaloHoras. The lower bound is strict, so a record exactly
                    // at data is never returned on this side. With intervaloHoras 0 this side is
                    // always empty.
                    dataIntervalo = data.AddHours(intervaloHoras);
                    orderBy = @"DATAHORA > @DataHora AND DATAHORA <= @DataHoraIntervalo
                                ORDER BY DATAHORA ASC";
                    break;
                default:
                    // Reached for Completo or any other value. Callers rely on the surrounding try
                    // blocks to catch it.
                    throw new Exception("Tipo CondicaoBuscaHistorico incorreto");
            }

            // Only the fixed fragment chosen by the switch is formatted into the text. Every value
            // (vehicle, dates and row limit) travels as a named parameter. FIRST(@Quantidade)
            // limits rows in the database.
            var sql = String.Format(@"SELECT FIRST(@Quantidade) CODIGO as Codigo, CODIGOVEICULO as CodigoVeiculo, DATAHORA as DataHora, LONGITUDE as Longitude,
                             LATITUDE as Latitude, VELOCIDADE as Velocidade, SINALCELULAR as SinalCelular, SINALGPS as SinalGps, CODIGO_PENDENCIA as CodigoPendencia,
                             PARADO as Parado, CODIGODISPOSITIVO as CodigoDispositivo, FRENAGEM as Frenagem, GIROMOTOR as GiroMotor, TEMPERATURA as Temperatura,
                             TEMPOMOVIMENTO as TempoMovimento, CHUVA as Chuva, ABERTURA_PORTA as AbriuPorta, FECHAMENTO_PORTA as FechouPorta
                         FROM RASTREAMENTO_HISTORICO 
                         WHERE CODIGOVEICULO = @CodigoVeiculo 
                         AND {0} ", orderBy);

            // Parameter names must match the @ names in the SQL exactly. Take(quantidade) limits
            // the count again on the client, so the result never exceeds quantidade rows.
            return _repositoryDapper.GetList<RastreamentoHistorico>(sql, new { DataHora = data, DataHoraIntervalo = dataIntervalo, Quantidade = quantidade, CodigoVeiculo = codigoVeiculo }, true).Take(quantidade);
        }

        public IEnumerable<Operacoes> CarregarOperacoesOData(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<Operacoes>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Operacoes>();
            }
        }

        /// <summary>
        /// Same as CarregarVeiculosComEmpresa, but passes the Tipo selector to the entity service
        /// instead.
        /// </summary>
        public IEnumerable<Veiculo> CarregarVeiculosComTipo(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<Veiculo>(queryOptions, t => t.Tipo);
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return new List<Veiculo>();
            }
        }

        public IEnumerable<VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigo(int codigoVeiculoAlarme)
        {
            try
            {
                // Detail rows for one alarme code from the cache helper. An exception yields an
                // empty list.
                return _tempoRealServicoCache.CarregarVeiculosAlarmesInfDinPorCodigo(codigoVeiculoAlarme);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAlarmeInfDin>();
            }
        }

        public IEnumerable<VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<VinculoConvocacaoAlarme>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VinculoConvocacaoAlarme>();
            }
        }

        /// <summary>
        /// Returns false on failure, which reads the same as "no convocation exists". Callers that
        /// must distinguish the two cannot do so here.
        /// </summary>
        public bool ExisteConvocacaoParaAlarme(IEnumerable<string> codigos)
        {
            try
            {
                return _tempoRealServicoBD.ExisteConvocacaoParaAlarme(codigos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }

        }

        public IEnumerable<LinhaEntidade> CarregarLinhasEntidadesOData(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<LinhaEntidade>(queryOptions);
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaEntidade>();
            }
        }

        public IEnumerable<Rotograma> CarregarRotogramas(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<Rotograma>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Rotograma>();
            }
        }

        public IEnumerable<LinhaTerminal> CarregarLinhasTerminais(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<LinhaTerminal>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaTerminal>();
            }
        }

        /// <summary>
        /// Returns IList, not IEnumerable, and falls back to an empty List on failure. The access
        /// level is forwarded to the cache helper unchanged.
        /// </summary>
        public IList<VeiculoAlarme> CarregarVeiculosAlarmesPorLinhaTabela(int codigoLinhaTabela, int nivelAcesso)
        {
            try
            {
                return _tempoRealServicoCache.CarregarVeiculosAlarmesPorLinhaTabela(codigoLinhaTabela, nivelAcesso);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAlarme>();
            }
        }

        /// <summary>
        /// Turns a ';'-separated list of form codes into Forma objects for plotting. Each form gets
        /// its group code from the join below and, except for type 3, its ordered coordinates. Any
        /// failure, including a null string or a non-numeric code, discards the whole result and
        /// returns an empty list.
        /// </summary>
        public IEnumerable<Forma> CarregarFormasPlotagemAlarme(string formas)
        {
            try
            {
                var listaRetorno = new List<Forma>();
                // Both tables are loaded through CarregarTodos and joined per requested code
                // inside the loop, so each code runs its own join.
                var registrosFormas = _servicoBD.CarregarTodos<Forma>().AsQueryable();
                var registrosTabelaVerticalRepositorioForma = _servicoBD.CarregarTodos<TabelaVerticalRepositorioForma>().AsQueryable();
                // Split keeps empty entries, so input such as "5;" yields an empty string.
                // Int32.Parse then throws on it and the method returns an empty list.
                var codigosFormas = formas.Split(';');

                // Distinct drops repeated codes and keeps the first-seen order. For example,
                // "12;7;12" processes 12 and then 7, so the output follows the input order without
                // duplicates.
                foreach (var str in codigosFormas.Distinct())
                {
                    // Parse failures are not skipped individually. They abort the loop and reach
                    // the outer catch.
                    var codigoForma = Int32.Parse(str);

                    // Inner join on the form code, so a form with no
                    // TabelaVerticalRepositorioForma row yields nothing. If a form has several
                    // such rows, FirstOrDefault keeps only one of their group codes.
                    var dadosForma = registrosFormas
                        .Join(registrosTabelaVerticalRepositorioForma, f => f.Codigo, tvrf => tvrf.CodigoForma, (f, tvrf) => new { f, tvrf })
                        .Where(x => x.f.Codigo.Equals(codigoForma))
                        .Select(x => new
                        {
                            x.tvrf.CodigoGrupo,
                            x.f.Codigo,
                            x.f.Cor,
                            x.f.Tipo,
                            x.f.CentroLatitude,
                            x.f.CentroLongitude,
                            x.f.Raio
                        })
                        .FirstOrDefault();

                    // Codes with no joined row are skipped silently rather than failing the whole
                    // request.
                    if (dadosForma == null)
                        continue;

                    // The result is a new Forma holding only the projected fields. Coordenadas is
                    // filled only in the branch below.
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

                    // Forms of type 3 keep just the centre and radius copied above, with no
                    // coordinate lookup. Every other type loads its point list.
                    if (forma.Tipo != 3)
                    {
                        var especificacao = OperacaoEspecificacao.CarregarCoordenadas(codigoForma);
                        var coordenadas = _servicoBD.CarregarPorEspecificacoes(especificacao);

                        // Coordinates are attached only when some exist, sorted by Sequencia so
                        // the points come out in their stored order. Otherwise Coordenadas keeps
                        // the value it received from the initializer.
                        if (coordenadas != null && coordenadas.Any())
                            forma.Coordenadas = coordenadas.OrderBy(r => r.Sequencia).ToList();
                    }

                    listaRetorno.Add(forma);
                }

                return listaRetorno;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Forma>();
            }
        }

        public IEnumerable<EnlaceDesvio> CarregarEnlacesDesviosPorEnlaces(List<int> codigosEnlaces)
        {
            try
            {
                // Deviations for a list of link codes from the cache helper. An exception yields
                // an empty list.
                return _tempoRealServicoCache.CarregarEnlacesDesviosPorEnlaces(codigosEnlaces);
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return new List<EnlaceDesvio>();
            }
        }

        public IList<LinhaTabela> CarregarLinhasTabelasComAlarmes(ODataQueryOptions queryOptions)
        {
            try
            {
                // OData options go to the cache helper. The result is an IList, with an empty List
                // on failure.
                return _tempoRealServicoCache.CarregarLinhasTabelasComAlarmes(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaTabela>();
            }
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoBD.CarregarPorODataQuery<TipoVeiculo>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<TipoVeiculo>();
            }
        }

        #region Planejamento Dinâmico

        /// <summary>
        /// Fully qualified because this Operacoes comes from Contexto.Comum.Entidades, which has no
        /// using directive here. It is a different type from the Operacoes returned by
        /// CarregarOperacoesPorCodigo.
        /// </summary>
        public IEnumerable<Contexto.Comum.Entidades.Operacoes> CarregarOperacoes()
        {
            try
            {
                return _tempoRealServicoCache.CarregarOperacoes();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Contexto.Comum.Entidades.Operacoes>();
            }
        }

        /// <summary>
        /// All four arguments are strings passed unchanged to the database helper, including the
        /// dates. Returns null on failure.
        /// </summary>
        public string CarregarSolicitacaoCortex(string SOLICITACAO, string CARRO, string dataInicio, string dataFim)
        {
            try
            {
                return _tempoRealServicoBD.CarregarSolicitacaoCortex(SOLICITACAO, CARRO, dataInicio, dataFim);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<LinhaEnlace> CarregarLinhasEnlacesETerminais(int codigoLinha)
        {
            try
            {
                return _tempoRealServicoBD.CarregarLinhasEnlacesETerminais(codigoLinha);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaEnlace>();
            }
        }

        /// <summary>
        /// Null on failure, so callers must check for null before reading the justification list.
        /// </summary>
        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            try
            {
                return _tempoRealServicoBD.CarregarJustificativas(regraOrigem, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public TerminalTrocaOP CarregarTerminalTrocaPorFCV(int fcv)
        {
            try
            {
                // Database read for one FCV code. Null on failure.
                return _tempoRealServicoBD.CarregarTerminalTrocaPorFCV(fcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<LinhaEntidade> CarregarLinhasEntidades(IList<string> linhasEGruposDictonary)
        {
            try
            {
                // The list of strings is forwarded unchanged. Interpreting its entries is left to
                // the database helper.
                return _tempoRealServicoBD.CarregarLinhasEntidades(linhasEGruposDictonary);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaEntidade>();
            }
        }

        public HistoricoExecucaoFCVQuery CarregarHistoricoExecucaoFCV(int fcv)
        {
            try
            {
                // Null on failure, which is indistinguishable from the helper returning no history
                // for the FCV.
                return _tempoRealServicoBD.CarregarHistoricoExecucaoFCV(fcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<int> CarregarEventoLinha()
        {
            try
            {
                // Failures give an empty list of codes.
                return _tempoRealServicoBD.CarregarEventoLinha();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<int>();
            }
        }

        /// <summary>
        /// Removal through the cache helper. Errors are logged and swallowed, so the caller gets no
        /// signal that the removal failed.
        /// </summary>
        public void RemoverFcv(int fcv)
        {
            try
            {
                _tempoRealServicoCache.RemoverFcv(fcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Unlike RemoverFcv, this removes through the database helper and reports its result. A
        /// failure returns false, the same value as an unsuccessful removal.
        /// </summary>
        public bool RemoverFcvsControle(int fcv)
        {
            try
            {
                return _tempoRealServicoBD.RemoverFcvsControle(fcv);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        #endregion Planejamento Dinâmico

        public IEnumerable<LinhaEnlace> CarregarItinerarioEnlaces(int codigoLinha, int codigoGrupoEntidade)
        {
            try
            {
                // Database read filtered by line and group code. An exception yields an empty
                // list.
                return _tempoRealServicoBD.CarregarItinerarioEnlaces(codigoLinha, codigoGrupoEntidade);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<LinhaEnlace>();
            }
        }

        /// <summary>
        /// Returns a concrete List, with an empty List when the database helper throws.
        /// </summary>
        public List<int> CarregarTerminaisExclusao()
        {
            try
            {
                return _tempoRealServicoBD.CarregarTerminaisExclusao();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<int>();
            }
        }

        #endregion
    }
}
