/*
 * A Web API controller that answers queries about sectors, vehicles, alarms, contestations,
 * justifications and tracking history by forwarding each request to the injected
 * ISetoresConsultaServicoDados. Most actions pass their arguments through unchanged. A few reshape
 * the input first: delimited code strings become integer lists, either inline or through
 * GetListaOperacoes, and a date-keyed dictionary is flattened into a comma-joined string plus its
 * date. Three actions take ODataQueryOptions, hand them to the service and expose the result
 * through AsQueryable. The injected service is the only state, and actions are chosen by their
 * ActionName values.
 */
using Dominio.Setores.Contratos.Dados;
using Dominio.Setores.Enumeradores;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Enumeradores;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using Contexto.Setores.Entidades;
using Dominio.Comum.ObjetoValor;

namespace Area.Setores.Controllers.Api
{
    public class ConsultaController : ApiController
    {
        /// <summary>
        /// Assigned once in the constructor. Every action reads it, and no action reassigns it.
        /// </summary>
        private readonly ISetoresConsultaServicoDados _servico;

        /// <summary>
        /// The service comes from whatever dependency resolver is configured for Web API; this
        /// controller never creates one itself.
        /// </summary>
        public ConsultaController(ISetoresConsultaServicoDados servico) =>
            _servico = servico;

        /// <summary>
        /// Returns the service's single PacmansRealizado object for one sector fulfilment and
        /// vehicle pair, with no shaping here.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarPacmansNaoCumpridos))]
        public PacmansRealizado CarregarPacmansNaoCumpridos(int codigoSetorCumprimento, int codigoVeiculo)
        {
            return _servico.CarregarPacmansNaoCumpridos(codigoSetorCumprimento, codigoVeiculo);
        }

        /// <summary>
        /// forceCache is forwarded untouched, so whether the cache is bypassed or refreshed is
        /// decided entirely by the service.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarSetoresAreasECoordenadas))]
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadas(bool forceCache) =>
            _servico.CarregarSetoresAreasECoordenadas(forceCache);

        /// <summary>
        /// The action name is a string literal rather than nameof, so renaming the method does not
        /// change its route name.
        /// </summary>
        [HttpGet]
        [ActionName("AtualizarCacheCoordenadasSetor")]
        public Setor AtualizarCacheCoordenadasSetor(int codigoSetor) =>
            _servico.AtualizarCacheCoordenadasSetor(codigoSetor);

        [HttpGet]
        [ActionName(nameof(CarregarGridSetoresUsuario))]
        public IEnumerable<GridSetores> CarregarGridSetoresUsuario(int codigoUsuario, DateTime data) =>
            _servico.CarregarGridSetoresUsuario(codigoUsuario, data);

        [HttpGet]
        [ActionName(nameof(CarregarSetoresPorCodigoUsuario))]
        public IEnumerable<Setor> CarregarSetoresPorCodigoUsuario(int codigoUsuario) =>
            _servico.CarregarSetoresPorCodigoUsuario(codigoUsuario);

        [HttpGet]
        [ActionName(nameof(CarregarSetoresAreasECoordenadasPorUsuario))]
        public IEnumerable<Setor> CarregarSetoresAreasECoordenadasPorUsuario(int codigoUsuario) =>
            _servico.CarregarSetoresAreasECoordenadasPorUsuario(codigoUsuario);

        [HttpGet]
        [ActionName(nameof(CarregarCodigosSetoresPorUsuario))]
        public IEnumerable<int> CarregarCodigosSetoresPorUsuario(int codigoUsuario) =>
            _servico.CarregarCodigosSetoresPorUsuario(codigoUsuario);

        /// <summary>
        /// Maps to the service's CarregarPacmansCumprimento, which takes a sector and a date.
        /// Compare CarregarPacmansCumprimento below, which takes only a fulfilment code.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarPacmans))]
        public IEnumerable<Pacman> CarregarPacmans(int codigoSetor, DateTime data) =>
            _servico.CarregarPacmansCumprimento(codigoSetor, data);

        /// <summary>
        /// Only the first dictionary entry is used and any others are ignored. For example, a body
        /// mapping date D to [3, 7] becomes the call ("3,7", D). The body needs at least one entry:
        /// on an empty dictionary FirstOrDefault yields a default pair whose list is null, and
        /// string.Join then throws ArgumentNullException.
        /// </summary>
        [HttpPost]
        [ActionName(nameof(CarregarPacmansSetores))]
        public IEnumerable<PacmanQuery> CarregarPacmansSetores(Dictionary<DateTime, List<int>> setores) => _servico
            .CarregarPacmansSetores(string.Join(",", setores.FirstOrDefault().Value), setores.FirstOrDefault().Key);

        /// <summary>
        /// The service result is wrapped with AsQueryable so that the EnableQuery attribute can
        /// apply the request's OData options to it.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarVeiculosAlarmes))]
        [EnableQuery]
        public IQueryable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions) =>
            _servico.CarregarVeiculosAlarmes(queryOptions).AsQueryable();

        [HttpGet]
        [ActionName(nameof(CarregarJustificativas))]
        [EnableQuery]
        public IQueryable<Justificativas> CarregarJustificativas(ODataQueryOptions queryOptions) =>
            _servico.CarregarJustificativas(queryOptions).AsQueryable();

        /// <summary>
        /// Shares the action name CarregarJustificativas with the OData overload above. Web API
        /// therefore chooses between the two by matching the request's parameters (regraOrigem,
        /// codigoEmpresa, vinculacao) against each signature.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarJustificativas))]
        public IEnumerable<Justificativas> CarregarJustificativas(string regraOrigem, int codigoEmpresa, Vinculacoes vinculacao) =>
            _servico.CarregarJustificativas(regraOrigem, codigoEmpresa, vinculacao);

        /// <summary>
        /// take and skip are passed through for paging in the service; this action does no bounds
        /// checking on them.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarAlarmes))]
        public IEnumerable<AlarmeSetor> CarregarAlarmes(int codigoSetor, DateTime dataExecucao, string codigoVeiculos, string statusSelecionado, int take, int skip)
        {
            // Splits the vehicle codes on ';', marks empty segments as -1 and then drops them. For
            // example, "12;;40;" becomes [12, 40]. A literal "-1" segment is dropped the same way.
            // A non-numeric segment makes Convert.ToInt32 throw FormatException, and a null
            // codigoVeiculos throws before the split.
            var codigoVeiculosLista = codigoVeiculos.Split(';').Select((s) => s != string.Empty ? Convert.ToInt32(s) : -1).Where((x) => (x != -1)).ToList();
            // A null statusSelecionado stays null rather than becoming an empty list, so the
            // service can tell "no filter" apart from "empty filter". Segments are not trimmed:
            // "A; ;B" gives ["A", "B"], while "A; B" gives ["A", " B"].
            var statusSelecionadoLista = statusSelecionado == null ? null : statusSelecionado.Split(';').Where((x) => !string.IsNullOrWhiteSpace(x)).ToList();
            return _servico.CarregarAlarmes(codigoSetor, dataExecucao, codigoVeiculosLista, statusSelecionadoLista, take, skip);
        }

        [HttpGet]
        [ActionName(nameof(CarregarSetoresDescumpridosAlarmes))]
        public SetoresDescumpridosAlarmes CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data) =>
            _servico.CarregarSetoresDescumpridosAlarmes(codigoSetor, data);

        /// <summary>
        /// codigoSetor is nullable, so a request without it still binds and passes null to the
        /// service.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarDetalhesPlanejamentoSetor))]
        public DetalheSetor CarregarDetalhesPlanejamentoSetor(int? codigoSetor, DateTime data, int codigoEmpresa) =>
            _servico.CarregarDetalhesPlanejamentoSetor(codigoSetor, data, codigoEmpresa);

        [HttpGet]
        [ActionName(nameof(CarregarContextosAlarmesGenericos))]
        public IEnumerable<RastreamentoHistorico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataHoraAlarme) =>
            _servico.CarregarContextosAlarmesGenericos(codigoVeiculo, dataHoraAlarme);

        [HttpGet]
        [ActionName(nameof(CarregarVeiculosViagem))]
        public IEnumerable<VeiculoViagemSetor> CarregarVeiculosViagem(int codigoSetor, int codigoEmpresa, int codigoUsuario, DateTime dataExecucao) =>
            _servico.CarregarVeiculosViagem(codigoSetor, codigoEmpresa, codigoUsuario, dataExecucao);

        /// <summary>
        /// Bound from the POST body. The whole validation object goes to the service, which decides
        /// which sectors are affected.
        /// </summary>
        [HttpPost]
        [ActionName(nameof(CarregarSetoresAfetadosPeloReprocessamento))]
        public IEnumerable<Setor> CarregarSetoresAfetadosPeloReprocessamento(ValidacaoVeiculosColetaReprocessamento validacaoVeiculosColetas) =>
                _servico.CarregarSetoresAfetadosPeloReprocessamento(validacaoVeiculosColetas);

        /// <summary>
        /// Returns the per-vehicle history for one sector and date exactly as the service builds
        /// it.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarHistoricoPorSetor))]
        public IEnumerable<HistoricoVeiculo> CarregarHistoricoPorSetor(int codigoSetor, DateTime data)
        {
            return _servico.CarregarHistoricoPorSetor(codigoSetor, data);
        }

        /// <summary>
        /// The start and end instants bound the tracking history. Their order is not checked here.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarHistoricoVeiculoPorData))]
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            return _servico.CarregarHistoricoVeiculoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);
        }

        /// <summary>
        /// Returns the planned routes of a sector for the given date.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarSetorPlanejado))]
        public IEnumerable<SetorRota> CarregarSetorPlanejado(int codigoSetor, DateTime data)
        {
            return _servico.CarregarSetorPlanejado(codigoSetor, data);
        }

        [HttpGet]
        [ActionName(nameof(CarregarPeriodoVisita))]
        public PeriodoVisita CarregarPeriodoVisita(int codigoSetor)
        {
            return _servico.CarregarPeriodoVisita(codigoSetor);
        }

        /// <summary>
        /// Calls the same service method as CarregarSetorPlanejado, so both action names return
        /// identical data for identical arguments.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarRotasPlanejadas))]
        public IEnumerable<SetorRota> CarregarRotasPlanejadas(int codigoSetor, DateTime data)
        {
            return _servico.CarregarSetorPlanejado(codigoSetor, data);
        }

        /// <summary>
        /// Returns a single vehicle looked up by its code.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarVeiculoPorCodigo))]
        public Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            return _servico.CarregarVeiculoPorCodigo(codigoVeiculo);
        }

        [HttpGet]
        [ActionName(nameof(CarregarRotaCompleta))]
        public IEnumerable<RotaCompletaSetor> CarregarRotaCompleta(int codigoSetor, DateTime data)
        {
            return _servico.CarregarRotaCompleta(codigoSetor, data);
        }

        /// <summary>
        /// Returns a List rather than an IEnumerable because the service method's type is passed
        /// through as is.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarContestacao))]
        public List<ContestacaoOV> CarregarContestacao(int codigoSetor, DateTime data)
        {
            return _servico.CarregarContestacao(codigoSetor, data);
        }

        [HttpGet]
        [ActionName(nameof(CarregarGridSetoresUsuarioContestacao))]
        public IEnumerable<GridSetoresContestacao> CarregarGridSetoresUsuarioContestacao(int codigoUsuario, DateTime data) =>
            _servico.CarregarGridSetoresUsuarioContestacao(codigoUsuario, data);

        [HttpGet]
        [ActionName(nameof(CarregarPlanejamentoVeiculos))]
        public DetalheSetor CarregarPlanejamentoVeiculos(int codigoSetor, DateTime data) =>
            _servico.CarregarPlanejamentoVeiculos(codigoSetor, data);

        /// <summary>
        /// Returns the Pacman occurrences linked to one alarme code.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregaOcorrenciasPacmanPorAlarme))]
        public IEnumerable<Pacman> CarregaOcorrenciasPacmanPorAlarme(int codigoAlarme)
        {
            return _servico.CarregaOcorrenciasPacmanPorAlarme(codigoAlarme);
        }

        /// <summary>
        /// Serialises the service result with the ToJson extension and returns that text, unlike
        /// the other actions, which let Web API format typed objects.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarSetoresPlanejado))]
        public string CarregarSetoresPlanejado() => _servico.CarregarSetoresPlanejado().ToJson();

        [HttpGet]
        [ActionName(nameof(CarregarSetoresPlanejadoPorCodigo))]
        public IEnumerable<Dominio.Setores.ObjetoValor.Eventos.SetorEvento> CarregarSetoresPlanejadoPorCodigo(int codigoSetor, DateTime dataExecucao) => _servico.CarregarSetoresPlanejadoPorCodigo(codigoSetor, dataExecucao);

        /// <summary>
        /// Returns the latest position and status for one vehicle; the action below returns them
        /// for every vehicle the service provides.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarVeiculoAtualizadoUltimaPosicaoStatus))]
        public VeiculoAtualizado CarregarVeiculoAtualizadoUltimaPosicaoStatus(int codigoVeiculo) => _servico.CarregarVeiculoAtualizadoUltimaPosicaoStatus(codigoVeiculo);

        [HttpGet]
        [ActionName(nameof(CarregarVeiculosAtualizadosUltimaPosicaoStatus))]
        public IEnumerable<VeiculoAtualizado> CarregarVeiculosAtualizadosUltimaPosicaoStatus() => _servico.CarregarVeiculosAtualizadosUltimaPosicaoStatus();


        /// <summary>
        /// Uses a string literal for the action name, matching the method name.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarPorcentagemSetor")]
        public SetorPorcentagem CarregarPorcentagemSetor(int codigoSetor, DateTime dataColeta) => _servico.CarregarPorcentagemSetor(codigoSetor, dataColeta);

        [HttpGet]
        [ActionName("CarregarPorcentagemSetores")]
        public IEnumerable<SetorPorcentagem> CarregarPorcentagemSetores(DateTime dataColeta) => _servico.CarregarPorcentagemSetores(dataColeta);

        /// <summary>
        /// controle is forwarded as a raw string, and the service's string result is returned
        /// unchanged.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarMotoristasSetor")]
        public string CarregarMotoristasSetor(int codigoVeiculo, string controle) => _servico.CarregarMotoristasSetor(codigoVeiculo, controle);

        [HttpGet]
        [ActionName(nameof(CarregarSetoresUsuarioCodigo))]
        public IEnumerable<SetorUsuario> CarregarSetoresUsuarioCodigo(int codigoUsuario)
        {
            return _servico.CarregarSetoresUsuarioCodigo(codigoUsuario);
        }

        /// <summary>
        /// Maps to the service's CarregarSetor; the action and service names differ.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarSetorPorCodigo))]
        public Setor CarregarSetorPorCodigo(int codigoSetor)
        {
            return _servico.CarregarSetor(codigoSetor);
        }

        /// <summary>
        /// Unlike the two other OData actions, this one has no EnableQuery attribute. Only the
        /// service applies the query options, and Web API adds no filtering of its own.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarTiposVeiculos))]
        public IQueryable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            return _servico.CarregarTiposVeiculos(queryOptions).AsQueryable();
        }

        [HttpGet]
        [ActionName(nameof(CarregarApontamentosSetor))]
        public IEnumerable<ApontamentosVeiculo> CarregarApontamentosSetor(int codigo)
        {
            return _servico.CarregarApontamentosSetor(codigo);
        }

        /// <summary>
        /// sessao is forwarded as a plain string, together with the vehicle and sector codes, to
        /// select the last activity.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarUltimaAtividadeSetor))]
        public ApontamentosVeiculo CarregarUltimaAtividadeSetor(int codigoVeiculo, int codigoSetor, string sessao)
        {
            return _servico.CarregarUltimaAtividadeSetor(codigoVeiculo, codigoSetor, sessao);
        }

        [HttpGet]
        [ActionName(nameof(CarregarUltimoApontamentoStatus))]
        public StatusSetor CarregarUltimoApontamentoStatus(int codigoVeiculo, string sessao)
        {
            return _servico.CarregarUltimoApontamentoStatus(codigoVeiculo, sessao);
        }

        /// <summary>
        /// Bound from the POST body. The same UltimoApontamento type serves as both the request
        /// items and the response items.
        /// </summary>
        [HttpPost]
        [ActionName(nameof(CarregarUltimosApontamentos))]
        public IEnumerable<UltimoApontamento> CarregarUltimosApontamentos(IEnumerable<UltimoApontamento> setores)
        {
            return _servico.CarregarUltimosApontamentos(setores);
        }

        /// <summary>
        /// Same inputs as CarregarUltimoApontamentoStatus, but routed to a separate service method
        /// for the case where the sector does not exist.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarUltimoApontamentoStatusSetorInexistente))]
        public StatusSetor CarregarUltimoApontamentoStatusSetorInexistente(int codigoVeiculo, string sessao)
        {
            return _servico.CarregarUltimoApontamentoStatusSetorInexistente(codigoVeiculo, sessao);
        }

        [HttpGet]
        [ActionName(nameof(CarregaInformacoesStatus))]
        public OperacoesStatusSetores CarregaInformacoesStatus(int codigo) =>
            _servico.CarregaInformacoesStatus(codigo);

        [HttpGet]
        [ActionName(nameof(CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme))]
        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme) =>
            _servico.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);

        [HttpGet]
        [ActionName(nameof(CarregarConfiguracaoEmpresa))]
        public EmpresaConfiguracao CarregarConfiguracaoEmpresa(int codigoEmpresa) =>
            _servico.CarregarConfiguracaoEmpresa(codigoEmpresa);

        [HttpGet]
        [ActionName(nameof(CarregarJustificativa))]
        public IEnumerable<JustificativaCache> CarregarJustificativa(int codigoEmpresa) =>
            _servico.CarregarJustificativa(codigoEmpresa);

        [HttpGet]
        [ActionName(nameof(CarregarJustificativasSetor))]
        public IEnumerable<ContestacaoJustificativa> CarregarJustificativasSetor(int codigoSetor, DateTime dataColeta, int codigoEmpresa) =>
            _servico.CarregarJustificativasSetor(codigoSetor, dataColeta, codigoEmpresa);

        /// <summary>
        /// tipoReferencia binds from the query string as the TipoReferencia enum, by name or by
        /// numeric value.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarTipoReferenciaFormaPorCodigoDoTipo))]
        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, TipoReferencia tipoReferencia) =>
            _servico.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, tipoReferencia);

        /// <summary>
        /// The operation list here is separated by ';', while CarregarClientesEReferencias and
        /// CarregarTiposReferencias expect ','. Callers must use the separator that matches each
        /// action.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarContestacoesPendentes))]
        public IEnumerable<ContestacaoPendente> CarregarContestacoesPendentes(int codigoUsuario, string listaOperacoes)
        {
            var operacoes = GetListaOperacoes(listaOperacoes, Convert.ToChar(";"));

            return _servico.CarregarContestacoesPendentes(codigoUsuario, operacoes);
        }

        /// <summary>
        /// Maps to CarregarPacmansCumprimentoPorSetorCumprimento, which is keyed only by the
        /// fulfilment code and takes no date.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarPacmansCumprimento))]
        public IEnumerable<Pacman> CarregarPacmansCumprimento(int codigoSetorCumprimento)
        {
            return _servico.CarregarPacmansCumprimentoPorSetorCumprimento(codigoSetorCumprimento);
        }

        [HttpGet]
        [ActionName(nameof(CarregarCumprimentosSetor))]
        public IEnumerable<CumprimentoSetor> CarregarCumprimentosSetor(int codigoSetor, DateTime data) =>
            _servico.CarregarCumprimentosSetor(codigoSetor, data);

        /// <summary>
        /// prefeitura is passed straight to the service. The operations are parsed from a
        /// comma-separated list, and an absent list becomes an empty one.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarClientesEReferencias))]
        public Referencias CarregarClientesEReferencias(string listaOperacoes, bool prefeitura, int codigoEmpresa)
        {
            var operacoes = GetListaOperacoes(listaOperacoes, ',');

            return _servico.CarregarClientesEReferencias(operacoes, prefeitura, codigoEmpresa);
        }

        [HttpGet]
        [ActionName(nameof(CarregarTiposReferencias))]
        public IEnumerable<TiposReferencias> CarregarTiposReferencias(string listaOperacoes, int codigoEmpresa)
        {
            var operacoes = GetListaOperacoes(listaOperacoes, ',');

            return _servico.CarregarTiposReferencias(operacoes, codigoEmpresa);
        }

        /// <summary>
        /// Turns a delimited string of integer codes into a list, treating empty segments as
        /// absent. For example, "5,,9" with ',' gives [5, 9], and "" gives an empty list. Any "-1"
        /// segment is also dropped because -1 is the skip marker. A non-numeric segment makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        private List<int> GetListaOperacoes(string listaOperacoes, char separator)
        {
            var operacoes = listaOperacoes?.Split(separator).Select(s => s != string.Empty ? Convert.ToInt32(s) : -1)
                .Where(x => x != -1)
                .ToList();

            // A null input short-circuits the whole ?. chain to null, so this line turns it into
            // an empty list and callers never receive null.
            return operacoes ?? new List<int>();
        }

        [HttpGet]
        [ActionName(nameof(CarregarOcorrenciaNavegadorFoto))]
        public IEnumerable<OcorrenciaNavegador> CarregarOcorrenciaNavegadorFoto(int codigoSetorCumprimento, int codigoVeiculo)
        {
            return _servico.CarregarOcorrenciaNavegadorFoto(codigoSetorCumprimento, codigoVeiculo);
        }

        /// <summary>
        /// codigos is forwarded unparsed, unlike the other code lists, so its format is whatever
        /// the service expects.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarViaObstruida))]
        public IEnumerable<ViaObstruida> CarregarViaObstruida(string codigos)
        {
            return _servico.CarregarViaObstruida(codigos);
        }

        /// <summary>
        /// dataFim is nullable and is passed as is; how a missing end date is handled is up to the
        /// service.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarDadosGraficoTrena))]
        public IEnumerable<HistoricoTrena> CarregarDadosGraficoTrena(int codigoSetorRealizado, int codigoVeiculo, DateTime dataInicio, DateTime? dataFim)
        {
            return _servico.CarregarDadosGraficoTrena(codigoSetorRealizado, codigoVeiculo, dataInicio, dataFim);
        }

        /// <summary>
        /// Same history source as the chart action above, but keyed by vehicle and a required date
        /// range instead of a realised sector.
        /// </summary>
        [HttpGet]
        [ActionName(nameof(CarregarDadosTrena))]
        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
        }
    }
}
