/*
 * Serves read queries for sectors, vehicles, alarms, routes and related records. It hands each
 * query to one of two inner services: a database-backed service, or a cache-backed service built
 * on top of it. The constructor creates the database service first and passes it to the cache
 * service, so both layers work from the same database instance. Each data method makes one
 * delegated call inside try/catch, logs any exception through Logger.Error, and returns a fresh
 * empty List, or null for single objects and for a few sequences. CarregarHistoricoVeiculoPorData
 * is the exception: it rethrows. Dispose releases both inner services.
 */
using System;
using System.Collections.Generic;
using Contexto.Comum.Entidades;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Dalnolia.Infra.RabbitMQ;
using Setor = Contexto.Setores.Entidades.Setor;
using PeriodoVisita = Contexto.Setores.Entidades.PeriodoVisita;
using OperacoesStatusSetores = Contexto.Setores.Entidades.OperacoesStatusSetores;
using Veiculo = Contexto.Setores.Entidades.Veiculo;

namespace Dominio.Setores.Servicos.Dados
{
    /// <summary>
    /// Implementação de consultas da classe de Dados de SetoresConsulta
    /// </summary>
    [ActiveClassUnityDados]
    public class SetoresConsultaServicoDados : Contratos.Dados.ISetoresConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Database-backed layer. Methods that skip the cache call it directly, and the same
        /// instance is handed to _servicoComumCache in the constructor, so both layers share it.
        /// </summary>
        private readonly SetoresConsultaServicoDadosBD _servicoComumBD;
        /// <summary>
        /// Cache-backed layer, built over _servicoComumBD, the shared cache and the common query
        /// service. Only the methods below that name this field go through it; all others reach the
        /// database layer directly.
        /// </summary>
        private readonly SetoresConsultaServicoDadosCache _servicoComumCache;

        /// <summary>
        /// The four dependencies are not stored; they are used only to build the two inner
        /// services. The statement order matters: the cache layer takes _servicoComumBD as an
        /// argument, so building it first would pass a null field.
        /// </summary>
        public SetoresConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoSetores> servicoBD,
                                           ICache cache,
                                           IComumConsultaServicoDados servicoComum,
                                           IRepositoryDapper repositoryDapper
                                           )
        {
            _servicoComumBD = new SetoresConsultaServicoDadosBD(servicoBD, servicoComum, repositoryDapper);
            _servicoComumCache = new SetoresConsultaServicoDadosCache(_servicoComumBD, cache, servicoComum);
        }

        #region Implementação ISetoresConsultaServicoDados

        /// <summary>
        /// forceCache defaults to false and is passed to the cache layer unchanged; what it does is
        /// decided there, not in this class.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas(bool forceCache = false)
        {
            // Only exceptions raised while the delegated call runs are caught here. If the inner
            // service returns a deferred sequence, errors raised later while the caller enumerates
            // it are outside this handler. The same holds for every sequence method below.
            try
            {
                return _servicoComumCache.CarregarSetoresAreasECoordenadas(forceCache);
            }
            catch (Exception ex)
            {
                // After logging, the exception is swallowed. This log entry is the only trace of
                // the failure, because the caller receives an ordinary empty list that looks the
                // same as "no sectors found".
                Logger.Error(ex);
                return new List<Setor>();
            }
        }

        /// <summary>
        /// Served through the cache layer. On failure the empty list of codes looks the same to
        /// callers as a user with no sectors.
        /// </summary>
        public IEnumerable<int> CarregarCodigosSetoresPorUsuario(int codigoUsuario)
        {
            try
            {
                return _servicoComumCache.CarregarCodigosSetoresPorUsuario(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<int>();
            }
        }

        /// <summary>
        /// Per-user variant of the query above, also through the cache layer; it returns an empty
        /// list on failure.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadasPorUsuario(int codigoUsuario)
        {
            try
            {
                return _servicoComumCache.CarregarSetoresAreasECoordenadasPorUsuario(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Setor>();
            }
        }

        /// <summary>
        /// Unlike the per-user methods above, this one goes straight to the database layer and
        /// bypasses the cache layer.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresPorCodigoUsuario(int codigoUsuario)
        {
            try
            {
                return _servicoComumBD.CarregarSetoresPorCodigoUsuario(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Setor>();
            }
        }


        /// <summary>
        /// Grid rows for one user on one date, read from the database layer; the date is forwarded
        /// unchanged.
        /// </summary>
        public IEnumerable<GridSetores> CarregarGridSetoresUsuario(int codigoUsuario, DateTime data)
        {
            try
            {
                return _servicoComumBD.CarregarGridSetoresUsuario(codigoUsuario, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<GridSetores>();
            }

        }

        /// <summary>
        /// Read from the database layer for a single sector code; it returns an empty list on
        /// failure.
        /// </summary>
        public IEnumerable<Pacman> CarregarPacmans(int codigoSetor)
        {
            try
            {
                return _servicoComumBD.CarregarPacmans(codigoSetor);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Pacman>();
            }
        }


        /// <summary>
        /// Single-instant overload. The range overload near the end of the class takes a start and
        /// an end instead, and both read from the database layer.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataHoraAlarme)
        {
            try
            {
                return _servicoComumBD.CarregarContextosAlarmesGenericos(codigoVeiculo, dataHoraAlarme);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// The only method whose catch logs and then rethrows. Callers must be ready for exceptions
        /// from the database layer here, while every other method turns failures into an empty list
        /// or null.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            try
            {
                return _servicoComumBD.CarregarHistoricoVeiculoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns null on failure, so callers must null-check before reading the alarm context.
        /// </summary>
        public QuebraSequenciaPacman CarregarContextoAlarmeQuebraSequenciaPacman(int codigoVeiculo, DateTime dataHoraAlarme, int codigoInconformidadePacman)
        {
            try
            {
                return _servicoComumBD.CarregarContextoAlarmeQuebraSequenciaPacman(codigoVeiculo, dataHoraAlarme, codigoInconformidadePacman);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The OData query options are forwarded unchanged to the database layer, which applies
        /// them; no filtering or paging happens in this class.
        /// </summary>
        public IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoComumBD.CarregarVeiculosAlarmes(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAlarme>();
            }
        }

        /// <summary>
        /// OData overload of CarregarJustificativas. The overload taking regraOrigem, codigoEmpresa
        /// and vinc further down selects by those values instead, and both return an empty list on
        /// failure.
        /// </summary>
        public IEnumerable<Justificativas> CarregarJustificativas(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoComumBD.CarregarJustificativas(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Justificativas>();
            }
        }

        /// <summary>
        /// codigoSetor is nullable and is passed to the cache layer as is, so how a null sector is
        /// handled is decided there. The result is null on failure.
        /// </summary>
        public DetalheSetor CarregarDetalhesPlanejamentoSetor(int? codigoSetor, DateTime data, int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarDetalhesPlanejamentoSetor(codigoSetor, data, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Single sector through the cache layer; null on failure, so a missing sector and a failed
        /// lookup can look alike to the caller.
        /// </summary>
        public Setor CarregarSetor(int codigoSetor)
        {
            try
            {
                return _servicoComumCache.CarregarSetor(codigoSetor);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// Same element type as CarregarPacmans, but narrowed by dtCumprimento and read from the
        /// database layer.
        /// </summary>
        public IEnumerable<Pacman> CarregarPacmansCumprimento(int codigoSetor, DateTime dtCumprimento)
        {
            try
            {
                return _servicoComumBD.CarregarPacmansCumprimento(codigoSetor, dtCumprimento);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Pacman>();
            }
        }

        /// <summary>
        /// setores is one string passed unchanged to the database layer. Its format is not checked
        /// in this class.
        /// </summary>
        public IEnumerable<PacmanQuery> CarregarPacmansSetores(string setores, DateTime data)
        {
            try
            {
                return _servicoComumBD.CarregarPacmansSetores(setores, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<PacmanQuery>();
            }
        }

        /// <summary>
        /// Selects by a fulfilment-record code rather than a sector code, and reads from the
        /// database layer.
        /// </summary>
        public IEnumerable<Pacman> CarregarPacmansCumprimentoPorSetorCumprimento(int codigoSetorCumprimento)
        {
            try
            {
                return _servicoComumBD.CarregarPacmansCumprimentoPorSetorCumprimento(codigoSetorCumprimento);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Pacman>();
            }
        }

        /// <summary>
        /// The vehicle and status filters and the take/skip paging values go to the cache layer
        /// unchanged. None are validated here, so a null list or a negative count reaches the cache
        /// layer as given.
        /// </summary>
        public IEnumerable<AlarmeSetor> CarregarAlarmes(int codigoSetor, DateTime dataExecucao, List<int> codigoVeiculos, List<string> status, int take, int skip)
        {
            try
            {
                return _servicoComumCache.CarregarAlarmes(codigoSetor, dataExecucao, codigoVeiculos, status, take, skip);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<AlarmeSetor>();
            }
        }

        /// <summary>
        /// Single result object from the database layer; null on failure.
        /// </summary>
        public SetoresDescumpridosAlarmes CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data)
        {
            try
            {
                return _servicoComumBD.CarregarSetoresDescumpridosAlarmes(codigoSetor, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The public name differs from the delegated one. This calls
        /// CarregarPlanejamentoHistoricoSetor on the cache layer, so a search for that cache method
        /// leads here.
        /// </summary>
        public IEnumerable<HistoricoVeiculo> CarregarHistoricoPorSetor(int codigoSetor, DateTime data)
        {
            try
            {
                return _servicoComumCache.CarregarPlanejamentoHistoricoSetor(codigoSetor, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<HistoricoVeiculo>();
            }
        }

        /// <summary>
        /// Same signature and result type as CarregarRotasPlanejadas below, but it calls a separate
        /// cache-layer method.
        /// </summary>
        public IEnumerable<SetorRota> CarregarSetorPlanejado(int codigoSetor, DateTime data)
        {
            try
            {
                return _servicoComumCache.CarregarSetorPlanejado(codigoSetor, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SetorRota>();
            }
        }

        /// <summary>
        /// Counterpart of CarregarSetorPlanejado; it also returns an empty list on failure.
        /// </summary>
        public IEnumerable<SetorRota> CarregarRotasPlanejadas(int codigoSetor, DateTime data)
        {
            try
            {
                return _servicoComumCache.CarregarRotasPlanejadas(codigoSetor, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SetorRota>();
            }
        }

        /// <summary>
        /// Read from the database layer for one sector; null on failure.
        /// </summary>
        public PeriodoVisita CarregarPeriodoVisita(int codigoSetor)
        {
            try
            {
                return _servicoComumBD.CarregarPeriodoVisita(codigoSetor);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Read from the database layer by vehicle code; null on failure.
        /// </summary>
        public Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            try
            {
                return _servicoComumBD.CarregarVeiculoPorCodigo(codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Full route for one sector and date, through the cache layer.
        /// </summary>
        public IEnumerable<RotaCompletaSetor> CarregarRotaCompleta(int codigoSetor, DateTime data)
        {
            try
            {
                return _servicoComumCache.CarregarRotaCompleta(codigoSetor, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RotaCompletaSetor>();
            }
        }

        /// <summary>
        /// Declared as List rather than IEnumerable. The failure value is a new empty List, so
        /// callers can still add to it without a null check.
        /// </summary>
        public List<ContestacaoOV> CarregarContestacao(int codigoSetor, DateTime data)
        {
            try
            {
                return _servicoComumBD.CarregarContestacao(codigoSetor, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ContestacaoOV>();
            }
        }

        /// <summary>
        /// Grid variant for contestation, per user and date, read from the database layer.
        /// </summary>
        public IEnumerable<GridSetoresContestacao> CarregarGridSetoresUsuarioContestacao(int codigoUsuario, DateTime data)
        {
            try
            {
                return _servicoComumBD.CarregarGridSetoresUsuarioContestacao(codigoUsuario, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<GridSetoresContestacao>();
            }
        }

        /// <summary>
        /// Returns a DetalheSetor like CarregarDetalhesPlanejamentoSetor, but it takes a
        /// non-nullable sector and no company code, and uses a different cache-layer method.
        /// </summary>
        public DetalheSetor CarregarPlanejamentoVeiculos(int codigoSetor, DateTime dtCumprimento)
        {
            try
            {
                return _servicoComumCache.CarregarPlanejamentoVeiculos(codigoSetor, dtCumprimento);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Selects by alarm code instead of sector, and reads from the database layer.
        /// </summary>
        public IEnumerable<Pacman> CarregaOcorrenciasPacmanPorAlarme(int codigoAlarme)
        {
            try
            {
                return _servicoComumBD.CarregaOcorrenciasPacmanPorAlarme(codigoAlarme);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Pacman>();
            }
        }

        /// <summary>
        /// No parameters; the database layer decides which sectors are returned.
        /// </summary>
        public IEnumerable<SetorEvento> CarregarSetoresPlanejado()
        {
            try
            {
                return _servicoComumBD.CarregarSetoresPlanejado();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SetorEvento>();
            }
        }

        /// <summary>
        /// No parameters. CarregarVeiculoAtualizadoUltimaPosicaoStatus below is the single-vehicle
        /// form, and it returns null instead of an empty list.
        /// </summary>
        public IEnumerable<VeiculoAtualizado> CarregarVeiculosAtualizadosUltimaPosicaoStatus()
        {
            try
            {
                return _servicoComumBD.CarregarVeiculosAtualizadosUltimaPosicaoStatus();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoAtualizado>();
            }
        }

        public VeiculoAtualizado CarregarVeiculoAtualizadoUltimaPosicaoStatus(int codigoVeiculo)
        {
            try
            {
                return _servicoComumBD.CarregarVeiculoAtualizadoUltimaPosicaoStatus(codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Same result type as CarregarSetoresPlanejado, narrowed to one sector and execution date.
        /// </summary>
        public IEnumerable<SetorEvento> CarregarSetoresPlanejadoPorCodigo(int codigoSetor, DateTime dataExecucao)
        {
            try
            {
                return _servicoComumBD.CarregarSetoresPlanejadoPorCodigo(codigoSetor, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SetorEvento>();
            }
        }

        /// <summary>
        /// Returns the database layer's string unchanged. The null returned on failure cannot be
        /// told apart from a null answer from the database layer.
        /// </summary>
        public string CarregarMotoristasSetor(int codigoVeiculo, string controle)
        {
            try
            {
                return _servicoComumBD.CarregarMotoristasSetor(codigoVeiculo, controle);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Per-user sector list read directly from the database layer; the cached per-user methods
        /// above are not used.
        /// </summary>
        public IEnumerable<SetorUsuario> CarregarSetoresUsuarioCodigo(int codigoUsuario)
        {
            try
            {
                return _servicoComumBD.CarregarSetoresUsuarioCodigo(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SetorUsuario>();
            }
        }

        /// <summary>
        /// OData options are forwarded unchanged, as in the other OData queries.
        /// </summary>
        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(System.Web.Http.OData.Query.ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoComumBD.CarregarTiposVeiculos(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<TipoVeiculo>();
            }
        }

        /// <summary>
        /// Single vehicle type for a vehicle code; null on failure.
        /// </summary>
        public TipoVeiculo CarregarTipoVeiculoPorVeiculo(int codigoVeiculo)
        {
            try
            {
                return _servicoComumBD.CarregarTipoVeiculoPorVeiculo(codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The parameter named codigo is passed to CarregarApontamentosSetor on the cache layer.
        /// </summary>
        public IEnumerable<ApontamentosVeiculo> CarregarApontamentosSetor(int codigo)
        {
            try
            {
                return _servicoComumCache.CarregarApontamentosSetor(codigo);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<ApontamentosVeiculo>();
            }
        }

        /// <summary>
        /// Vehicle, sector and sessao go to the cache layer unchanged; null on failure.
        /// </summary>
        public ApontamentosVeiculo CarregarUltimaAtividadeSetor(int codigoVeiculo, int codigoSetor, string sessao)
        {
            try
            {
                return _servicoComumCache.CarregarUltimaAtividadeSetor(codigoVeiculo, codigoSetor, sessao);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Through the cache layer, keyed by vehicle and sessao; null on failure.
        /// </summary>
        public StatusSetor CarregarUltimoApontamentoStatus(int codigoVeiculo, string sessao)
        {
            try
            {
                return _servicoComumCache.CarregarUltimoApontamentoStatus(codigoVeiculo, sessao);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Counterpart of CarregarUltimoApontamentoStatus. It calls a separate cache-layer method
        /// with the same two arguments and also returns null on failure.
        /// </summary>
        public StatusSetor CarregarUltimoApontamentoStatusSetorInexistente(int codigoVeiculo, string sessao)
        {
            try
            {
                return _servicoComumCache.CarregarUltimoApontamentoStatusSetorInexistente(codigoVeiculo, sessao);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Keyed by fulfilment record and vehicle; null on failure.
        /// </summary>
        public PacmansRealizado CarregarPacmansNaoCumpridos(int codigoSetorCumprimento, int codigoVeiculo)
        {
            try
            {
                return _servicoComumBD.CarregarPacmansNaoCumpridos(codigoSetorCumprimento, codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Single-sector form of CarregarPorcentagemSetores, read from the database layer.
        /// </summary>
        public SetorPorcentagem CarregarPorcentagemSetor(int codigoSetor, DateTime dataColeta)
        {
            try
            {
                return _servicoComumBD.CarregarPorcentagemSetor(codigoSetor, dataColeta);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Although the return type is a sequence, the failure value here is null rather than an
        /// empty list, so callers must null-check before enumerating.
        /// </summary>
        public IEnumerable<SetorPorcentagem> CarregarPorcentagemSetores(DateTime dataColeta)
        {
            try
            {
                return _servicoComumBD.CarregarPorcentagemSetores(dataColeta);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
        #endregion


        /// <summary>
        /// Declared after the interface region but handled the same way: it delegates to the
        /// database layer and returns null on failure.
        /// </summary>
        public EmpresaConfiguracao CarregarConfiguracaoEmpresa(int codigoEmpresa)
        {
            try
            {
                return _servicoComumBD.CarregarConfiguracaoEmpresa(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// Overload selecting justifications by regraOrigem, company and vinc; an empty list on
        /// failure.
        /// </summary>
        public IEnumerable<Justificativas> CarregarJustificativas(string regraOrigem, int codigoEmpresa, Vinculacoes vinc)
        {
            try
            {
                return _servicoComumBD.CarregarJustificativas(regraOrigem, codigoEmpresa, vinc);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Justificativas>();
            }
        }

        /// <summary>
        /// Sector, collection date and company are forwarded unchanged to the database layer.
        /// </summary>
        public IEnumerable<ContestacaoJustificativa> CarregarJustificativasSetor(int codigoSetor, DateTime dataColeta, int codigoEmpresa)
        {
            try
            {
                return _servicoComumBD.CarregarJustificativasSetor(codigoSetor, dataColeta, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ContestacaoJustificativa>();
            }
        }

        /// <summary>
        /// listaOperacoes is forwarded as given, so an empty or null list reaches the database
        /// layer unchanged.
        /// </summary>
        public IEnumerable<ContestacaoPendente> CarregarContestacoesPendentes(int codigoUsuario, List<int> listaOperacoes)
        {
            try
            {
                return _servicoComumBD.CarregarContestacoesPendentes(codigoUsuario, listaOperacoes);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ContestacaoPendente>();
            }
        }

        /// <summary>
        /// Despite the singular name, this returns a sequence for one company, with an empty list
        /// on failure.
        /// </summary>
        public IEnumerable<JustificativaCache> CarregarJustificativa(int codigoEmpresa)
        {
            try
            {
                return _servicoComumBD.CarregarJustificativa(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<JustificativaCache>();
            }
        }

        /// <summary>
        /// Through the cache layer by alarm code; null on failure.
        /// </summary>
        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            try
            {
                return _servicoComumCache.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        #region public void Dispose()
        /// <summary>
        /// Faz o dispose da classe
        /// </summary>
        public void Dispose()
        {
            // Calls the protected overload with true to release the inner services.
            // GC.SuppressFinalize then stops the finalizer from running for an object already
            // disposed.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Faz o dispose da classe
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The inner services are released only on an explicit Dispose call. From the
            // finalizer, disposing is false and nothing is done.
            if (disposing)
            {
                // The database layer is disposed before the cache layer, even though the cache
                // layer was built with a reference to it.
                if (_servicoComumBD != null)
                    _servicoComumBD.Dispose();
                if (_servicoComumCache != null)
                    _servicoComumCache.Dispose();
            }
        }

        /// <summary>
        /// Passes false, which skips the release branch entirely, so the finalizer itself releases
        /// nothing.
        /// </summary>
        ~SetoresConsultaServicoDados()
        {
            Dispose(false);
        }

        /// <summary>
        /// Declared inside the dispose region but it is a normal query. The nullable codigoSetor is
        /// passed through unchanged, with an empty list on failure.
        /// </summary>
        public List<SetorRealizadoMotorista> CarregarSetorRealizadoPlanejamento(int? codigoSetor, DateTime data)
        {
            try
            {
                return _servicoComumBD.CarregarSetorRealizadoPlanejamento(codigoSetor, data);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<SetorRealizadoMotorista>();
            }
        }

        #endregion

        /// <summary>
        /// The reprocessing validation object is forwarded as is; an empty list on failure.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAfetadosPeloReprocessamento(ValidacaoVeiculosColetaReprocessamento validacaoVeiculosColetas)
        {
            try
            {
                return _servicoComumBD.CarregarSetoresAfetadosPeloReprocessamento(validacaoVeiculosColetas);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Setor>();
            }
        }

        /// <summary>
        /// All four values go to the database layer unchanged; none are range-checked here.
        /// </summary>
        public IEnumerable<VeiculoViagemSetor> CarregarVeiculosViagem(int codigoSetor, int codigoEmpresa, int codigoUsuario, DateTime dataExecucao)
        {
            try
            {
                return _servicoComumBD.CarregarVeiculosViagem(codigoSetor, codigoEmpresa, codigoUsuario, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<VeiculoViagemSetor>();
            }
        }

        /// <summary>
        /// The operation list and the prefeitura flag are forwarded unchanged; null on failure.
        /// </summary>
        public Referencias CarregarClientesEReferencias(List<int> listaOperacoes, bool prefeitura, int codigoEmpresa)
        {
            try
            {
                return _servicoComumBD.CarregarClientesEReferencias(listaOperacoes, prefeitura, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Takes both a type code and a TipoReferencia enum value, forwarded together; null on
        /// failure.
        /// </summary>
        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, Enumeradores.TipoReferencia tipoReferencia)
        {
            try
            {
                return _servicoComumBD.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, tipoReferencia);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Operation codes and company go to the database layer; an empty list on failure.
        /// </summary>
        public IEnumerable<TiposReferencias> CarregarTiposReferencias(List<int> listaOperacoesCodigos, int codigoEmpresa)
        {
            try
            {
                return _servicoComumBD.CarregarTiposReferencias(listaOperacoesCodigos, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<TiposReferencias>();
            }
        }

        /// <summary>
        /// Keyed by fulfilment record and vehicle, the same pair used by
        /// CarregarPacmansNaoCumpridos.
        /// </summary>
        public IEnumerable<OcorrenciaNavegador> CarregarOcorrenciaNavegadorFoto(int codigoSetorCumprimento, int codigoVeiculo)
        {
            try
            {
                return _servicoComumBD.CarregarOcorrenciaNavegadorFoto(codigoSetorCumprimento, codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<OcorrenciaNavegador>();
            }
        }

        /// <summary>
        /// codigosSetoresRealizados is one string passed unchanged; its format is not checked here.
        /// </summary>
        public IEnumerable<ViaObstruida> CarregarViaObstruida(string codigosSetoresRealizados)
        {
            try
            {
                return _servicoComumBD.CarregarViaObstruida(codigosSetoresRealizados);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ViaObstruida>();
            }
        }

        /// <summary>
        /// Single result for a sector and date; null on failure.
        /// </summary>
        public Ocorrencia CarregarOcorrenciasPacman(int codigoSetor, DateTime data)
        {
            try
            {
                return _servicoComumBD.CarregarOcorrenciasPacman(codigoSetor, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Takes a sequence of UltimoApontamento and returns one of the same type from the database
        /// layer. The input is not enumerated or copied in this class.
        /// </summary>
        public IEnumerable<UltimoApontamento> CarregarUltimosApontamentos(IEnumerable<UltimoApontamento> setores)
        {
            try
            {
                return _servicoComumBD.CarregarUltimosApontamentos(setores);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<UltimoApontamento>();
            }
        }

        /// <summary>
        /// Calls the same database method as CarregarSetorAreasECoordenadas further down, but
        /// returns null rather than an empty list on failure. Callers switching between the two
        /// must handle that difference.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadasPorCodigoSetor(int codigoSetor)
        {
            try
            {
                return _servicoComumBD.CarregarSetorAreasECoordenadas(codigoSetor);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// A sequence result whose failure value is null, not an empty list.
        /// </summary>
        public IEnumerable<SetorCumprimento> CarregarSetoresCumprimento(int codigoSetor, DateTime dtCumprimento)
        {
            try
            {
                return _servicoComumBD.CarregarSetoresCumprimento(codigoSetor, dtCumprimento);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// Single object by code from the database layer; null on failure.
        /// </summary>
        public OperacoesStatusSetores CarregaInformacoesStatus(int codigo)
        {
            try
            {
                return _servicoComumBD.CarregaInformacoesStatus(codigo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Delegated to AtualizarCacheCoordenadasSetor on the cache layer. On failure null is
        /// returned and the exception is only logged, so the result alone does not show whether the
        /// cache layer finished its work.
        /// </summary>
        public Setor AtualizarCacheCoordenadasSetor(int codigoSetor)
        {
            try
            {
                return _servicoComumCache.AtualizarCacheCoordenadasSetor(codigoSetor);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Sector and date forwarded to the database layer; an empty list on failure.
        /// </summary>
        public IEnumerable<CumprimentoSetor> CarregarCumprimentosSetor(int codigoSetor, DateTime data)
        {
            try
            {
                return _servicoComumBD.CarregarCumprimentosSetor(codigoSetor, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<CumprimentoSetor>();
            }
        }

        /// <summary>
        /// dataFim is nullable and forwarded as is, unlike CarregarDadosTrena below, where both
        /// bounds are required.
        /// </summary>
        public IEnumerable<HistoricoTrena> CarregarDadosGraficoTrena(int codigoSetorRealizado, int codigoVeiculo, DateTime dataInicio, DateTime? dataFim)
        {
            try
            {
                return _servicoComumBD.CarregarDadosGraficoTrena(codigoSetorRealizado, codigoVeiculo, dataInicio, dataFim);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<HistoricoTrena>();
            }
        }

        /// <summary>
        /// Vehicle and a closed date range; an empty list on failure.
        /// </summary>
        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            try
            {
                return _servicoComumBD.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<HistoricoTrena>();
            }
        }
    

        /// <summary>
        /// The range form of the generic alarm context, read from the database. Failures give an
        /// empty list.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            // Shares its name with the single-instant overload earlier in the class. Overload
            // resolution picks this one when two DateTime values follow the vehicle code.
            try
            {
                return _servicoComumBD.CarregarContextosAlarmesGenericos(codigoVeiculo, dataInicio, dataFim);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// Both controle and the nullable codigoVeiculo are forwarded unchanged; an empty list on
        /// failure.
        /// </summary>
        public IEnumerable<MotoristaTabelaRepositorio> CarregarMotoristaSetorRealizado(string controle, int? codigoVeiculo)
        {
            try
            {
                return _servicoComumBD.CarregarMotoristaSetorRealizado(controle, codigoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<MotoristaTabelaRepositorio>();
            }
        }

        /// <summary>
        /// Same database call as CarregarSetoresAreasECoordenadasPorCodigoSetor above, but it
        /// returns an empty list on failure instead of null.
        /// </summary>
        public IEnumerable<Setor> CarregarSetorAreasECoordenadas(int codigoSetor)
        {
            try
            {
                return _servicoComumBD.CarregarSetorAreasECoordenadas(codigoSetor);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<Setor>();
            }
        }

        /// <summary>
        /// A null codigoSetor is passed through. Failures give an empty list.
        /// </summary>
        public IEnumerable<SetorRealizado> CarregarSetorRealizado(int? codigoSetor, DateTime dtExecucao)
        {
            try
            {
                return _servicoComumBD.CarregarSetorRealizado(codigoSetor, dtExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SetorRealizado>();
            }
        }
    }
}
