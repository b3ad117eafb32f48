/*
 * Read endpoints for the operations area, served through Web API. Each action takes its arguments
 * from the query string, or from a body object in the two POST actions. It forwards them to one of
 * three injected query services and returns the result, either as is or as a JSON string. The
 * OData actions pass ODataQueryOptions to the service and also carry EnableQuery, so the request's
 * query options are applied to the IQueryable they return as well. Fleet-management and
 * exclusion-list actions use their own services; every other action uses _servico. Two actions
 * share the name CarregarJustificativas and are chosen by which query parameters are present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using Contexto.Operacao.Entidades;
using Dominio.GestaoFrota.Contratos.Dados;
using Dominio.ListaExclusao.Contratos.Dados;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;

namespace Area.Operacao.Controllers.Api
{
    public class ConsultaController : ApiController
    {
        #region [ Fields ]
        /// <summary>
        /// The main query service, backing every action outside the fleet-management and
        /// exclusion-list regions.
        /// </summary>
        private readonly IOperacaoConsultaServicoDados _servico;
        /// <summary>
        /// Used only by the actions in the fleet-management region.
        /// </summary>
        private readonly IGestaoFrotaConsultaServicoDados _gestaoFrotaConsultaServico;
        /// <summary>
        /// Used only by the actions in the exclusion-list region.
        /// </summary>
        private readonly IListaExclusaoConsultaServicoDados _listaExclusaoConsultaServico;
        #endregion

        #region [ Constructors ]
        /// <summary>
        /// All three services arrive through the constructor, and none is checked for null here.
        /// </summary>
        public ConsultaController(IOperacaoConsultaServicoDados servico, IGestaoFrotaConsultaServicoDados gestaoFrotaConsultaServico, IListaExclusaoConsultaServicoDados listaExclusaoConsultaServico)
        {
            _servico = servico;
            _gestaoFrotaConsultaServico = gestaoFrotaConsultaServico;
            _listaExclusaoConsultaServico = listaExclusaoConsultaServico;
        }
        #endregion

        #region [ Consultas OData ]

        /// <summary>
        /// This pattern holds for every action in this region. The service receives the raw
        /// ODataQueryOptions. After the action returns, EnableQuery applies the request's $filter,
        /// $orderby, $skip, $top and similar options to the IQueryable it gets back.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculoUltimaPosicao")]
        [EnableQuery]
        public IQueryable<VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicao(ODataQueryOptions queryOptions)
        {
            var posicoes = _servico.CarregarVeiculoUltimaPosicao(queryOptions);
            // AsQueryable returns the result itself when it is already an IQueryable. Otherwise it
            // wraps the sequence, and EnableQuery then composes over it in memory.
            return posicoes.AsQueryable();
        }

        /// <summary>
        /// Returns the same LinhaTerminal type as CarregarLinhasTerminais below; the two differ
        /// only in the service method they call.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarLinhasTerminaisFormas")]
        [EnableQuery]
        public IQueryable<LinhaTerminal> CarregarLinhasTerminaisFormas(ODataQueryOptions queryOptions)
        {
            var linhasTerminais = _servico.CarregarLinhasTerminaisFormas(queryOptions);
            return linhasTerminais.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarLinhasTerminais")]
        [EnableQuery]
        public IQueryable<LinhaTerminal> CarregarLinhasTerminais(ODataQueryOptions queryOptions)
        {
            var linhasTerminais = _servico.CarregarLinhasTerminais(queryOptions);
            return linhasTerminais.AsQueryable();
        }

        /// <summary>
        /// This is the OData form. CarregarLinhasEnlacesComEnlacesItinerariosList takes a plain
        /// string of line codes instead of query options.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarLinhasEnlacesComEnlacesItinerarios")]
        [EnableQuery]
        public IQueryable<LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerarios(ODataQueryOptions queryOptions)
        {
            var linhasEnlaces = _servico.CarregarLinhasEnlacesComEnlacesItinerarios(queryOptions);
            return linhasEnlaces.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarRastreamentosHistoricos")]
        [EnableQuery]
        public IQueryable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            var rastreamentoHistoricos = _servico.CarregarRastreamentosHistoricos(queryOptions);
            return rastreamentoHistoricos.AsQueryable();
        }

        /// <summary>
        /// This and the next two alarm actions all return VeiculoAlarme rows and differ only in the
        /// service method they call.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesComTerminal")]
        [EnableQuery]
        public IQueryable<VeiculoAlarme> CarregarVeiculosAlarmesComTerminal(ODataQueryOptions queryOptions)
        {
            var alarmes = _servico.CarregarVeiculosAlarmesComTerminal(queryOptions);
            return alarmes.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarVeiculosAlarmes")]
        [EnableQuery]
        public IQueryable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            var alarmes = _servico.CarregarVeiculosAlarmes(queryOptions);
            return alarmes.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesSemTerminal")]
        [EnableQuery]
        public IQueryable<VeiculoAlarme> CarregarVeiculosAlarmesSemTerminal(ODataQueryOptions queryOptions)
        {
            var alarmes = _servico.CarregarVeiculosAlarmesSemTerminal(queryOptions);
            return alarmes.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarLinhasMotoristas")]
        [EnableQuery]
        public IQueryable<LinhaMotorista> CarregarLinhasMotoristas(ODataQueryOptions queryOptions)
        {
            var motoristas = _servico.CarregarLinhasMotoristas(queryOptions);
            return motoristas.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarLinhasCobradores")]
        [EnableQuery]
        public IQueryable<LinhaCobrador> CarregarLinhasCobradores(ODataQueryOptions queryOptions)
        {
            var cobradores = _servico.CarregarLinhasCobradores(queryOptions);
            return cobradores.AsQueryable();
        }

        /// <summary>
        /// Shares the Veiculo result type with CarregarVeiculosComTipo; only the service method
        /// differs.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosComEmpresa")]
        [EnableQuery]
        public IQueryable<Veiculo> CarregarVeiculosComEmpresa(ODataQueryOptions queryOptions)
        {
            var veiculos = _servico.CarregarVeiculosComEmpresa(queryOptions);
            return veiculos.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarVeiculosComTipo")]
        [EnableQuery]
        public IQueryable<Veiculo> CarregarVeiculosComTipo(ODataQueryOptions queryOptions)
        {
            var veiculos = _servico.CarregarVeiculosComTipo(queryOptions);
            return veiculos.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarTiposVeiculos")]
        [EnableQuery]
        public IQueryable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            var tiposVeiculos = _servico.CarregarTiposVeiculos(queryOptions);
            return tiposVeiculos.AsQueryable();
        }

        /// <summary>
        /// Mesma ação de CarregarJustificativas(regraOrigem, codigoEmpresa): sem esses parâmetros na
        /// url, a consulta OData é a escolhida.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarJustificativas")]
        [EnableQuery]
        public IQueryable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions)
        {
            // Calls the service's OData variant. The same-named action further down calls the
            // service's CarregarJustificativas with regraOrigem and codigoEmpresa instead.
            var justificativas = _servico.CarregarJustificativasOData(queryOptions);
            return justificativas.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarPeriodos")]
        [EnableQuery]
        public IQueryable<Periodo> CarregarPeriodos(ODataQueryOptions queryOptions)
        {
            var periodos = _servico.CarregarPeriodos(queryOptions);
            return periodos.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarAlarmesMotorista")]
        [EnableQuery]
        public IQueryable<AlarmesMotorista> CarregarAlarmesMotorista(ODataQueryOptions queryOptions)
        {
            var alarmesMotorista = _servico.CarregarAlarmesMotorista(queryOptions);
            return alarmesMotorista.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarCorrecoesLinhasTerminais")]
        [EnableQuery]
        public IQueryable<CorrecaoLinhaTerminal> CarregarCorrecoesLinhasTerminais(ODataQueryOptions queryOptions)
        {
            var correcoes = _servico.CarregarCorrecoesLinhasTerminais(queryOptions);
            return correcoes.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarOperacoes")]
        [EnableQuery]
        public IQueryable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions)
        {
            // The action is named CarregarOperacoes, but it maps to the service's
            // CarregarOperacoesOData.
            var operacoes = _servico.CarregarOperacoesOData(queryOptions);
            return operacoes.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarLinhasTabelasComAlarmes")]
        [EnableQuery]
        public IQueryable<LinhaTabela> CarregarLinhasTabelasComAlarmes(ODataQueryOptions queryOptions)
        {
            var linhasTabelas = _servico.CarregarLinhasTabelasComAlarmes(queryOptions);
            return linhasTabelas.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarRotogramas")]
        [EnableQuery]
        public IQueryable<Rotograma> CarregarRotogramas(ODataQueryOptions queryOptions)
        {
            var rotogramas = _servico.CarregarRotogramas(queryOptions);
            return rotogramas.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarLinhasEntidades")]
        [EnableQuery]
        public IQueryable<LinhaEntidade> CarregarLinhasEntidades(ODataQueryOptions queryOptions)
        {
            // The OData action CarregarLinhasEntidades calls CarregarLinhasEntidadesOData. The
            // service's non-OData CarregarLinhasEntidades is reached through
            // CarregarLinhasEntidadesDicionario.
            var linhasEntidades = _servico.CarregarLinhasEntidadesOData(queryOptions);
            return linhasEntidades.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarVinculosConvocacoesAlarmes")]
        [EnableQuery]
        public IQueryable<VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(ODataQueryOptions queryOptions)
        {
            var vinculos = _servico.CarregarVinculosConvocacoesAlarmes(queryOptions);
            return vinculos.AsQueryable();
        }

        #endregion

        #region [ FCV ]

        /// <summary>
        /// From here on, actions carry no EnableQuery attribute. Their arguments are plain
        /// query-string values passed straight to the service.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarLinhasTabelasComRelacionamentos")]
        public LinhaTabela CarregarLinhasTabelasComRelacionamentos(int codigo)
        {
            return _servico.CarregarLinhasTabelasComRelacionamentos(codigo);
        }

        /// <summary>
        /// Both codes are required. The counter is whatever the service computes for that FCV and
        /// user pair.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarContadorAlarmesPorFcvEUsuario")]
        public ContadorAlarmes CarregarContadorAlarmesPorFcvEUsuario(int codigoFcv, int codigoUsuario)
        {
            return _servico.CarregarContadorAlarmesPorFcvEUsuario(codigoFcv, codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarAlarmesPorFCV")]
        public IEnumerable<VeiculoAlarme> CarregarAlarmesPorFCV(int codigoFCV)
        {
            return _servico.CarregarAlarmesPorFCV(codigoFCV);
        }

        /// <summary>
        /// nivelAcesso goes to the service unchanged, and the controller applies no access check of
        /// its own.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesPorLinhaTabela")]
        public IList<VeiculoAlarme> CarregarVeiculosAlarmesPorLinhaTabela(int codigoLinhaTabela, int nivelAcesso)
        {
            return _servico.CarregarVeiculosAlarmesPorLinhaTabela(codigoLinhaTabela, nivelAcesso);
        }

        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesInfDinPorCodigo")]
        public IEnumerable<VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigo(int codigoVeiculoAlarme)
        {
            return _servico.CarregarVeiculosAlarmesInfDinPorCodigo(codigoVeiculoAlarme);
        }

        /// <summary>
        /// FromUri builds the list from repeated query keys. For example,
        /// ?codigosAlarmes=7&amp;codigosAlarmes=9 yields a two-item list, and the codes stay
        /// strings.
        /// </summary>
        [HttpGet]
        [ActionName("ExisteConvocacaoParaAlarme")]
        public bool ExisteConvocacaoParaAlarme([FromUri] List<string> codigosAlarmes)
        {
            return _servico.ExisteConvocacaoParaAlarme(codigosAlarmes);
        }

        [HttpGet]
        [ActionName("CarregarTerminalTrocaPorFCV")]
        public TerminalTrocaOP CarregarTerminalTrocaPorFCV(int fcv)
        {
            return _servico.CarregarTerminalTrocaPorFCV(fcv);
        }

        [HttpGet]
        [ActionName("CarregarHistoricoExecucaoFCV")]
        public HistoricoExecucaoFCVQuery CarregarHistoricoExecucaoFCV(int fcv)
        {
            return _servico.CarregarHistoricoExecucaoFCV(fcv);
        }

        /// <summary>
        /// The action returns void, so Web API answers 204 No Content once the service call
        /// finishes. An exception from the service becomes an error response instead.
        /// </summary>
        [HttpGet]
        [ActionName("RemoverFcv")]
        public void RemoverFcv(int fcv)
        {
            _servico.RemoverFcv(fcv);
        }

        /// <summary>
        /// Unlike RemoverFcv, this action reports the service's boolean outcome to the client.
        /// </summary>
        [HttpGet]
        [ActionName("RemoverFcvsControle")]
        public bool RemoverFcvsControle(int fcv)
        {
            return _servico.RemoverFcvsControle(fcv);
        }

        #endregion

        #region [ Filtros ]

        /// <summary>
        /// O cliente lê a resposta como texto e a desserializa em FiltrosDisponiveisOP, por isso o
        /// objeto vai em json.
        /// </summary>
        [HttpPost]
        [ActionName("TempoRealCarregarFiltros")]
        public string TempoRealCarregarFiltros(UsuarioLinhasOperacoes usuarioLinhasOperacoes)
        {
            // The operation list, line list and company code are read from the posted body object.
            // A null body would throw here, when its properties are accessed.
            var filtros = _servico.CarregarFiltrosDisponiveis(usuarioLinhasOperacoes.ListaOperacoes, usuarioLinhasOperacoes.ListaLinhas, usuarioLinhasOperacoes.CodigoEmpresa);
            // A string return value is serialized again by the response formatter. With JSON, the
            // body is therefore a quoted string holding the text that ToJson produced.
            return filtros.ToJson();
        }

        [HttpGet]
        [ActionName("CarregarItensPossiveisFiltroFinalizadosPorDia")]
        public FiltrosDisponiveisFI CarregarItensPossiveisFiltroFinalizadosPorDia(DateTime dataReferencia, int codigoUsuario, int codigoVinculacao, int codigoEmpresa)
        {
            // dataReferencia, codigoUsuario, codigoVinculacao and codigoEmpresa are all required
            // and are forwarded in that order.
            return _servico.CarregarItensPossiveisFiltroFinalizadosPorDia(dataReferencia, codigoUsuario, codigoVinculacao, codigoEmpresa);
        }

        /// <summary>
        /// dataExecucao has a default, so it may be left out of the url; the service then receives
        /// null. The next two counts follow the same rule.
        /// </summary>
        [HttpGet]
        [ActionName("QuantidadeLinhasFinalizadasPorFiltroUsuario")]
        public int QuantidadeLinhasFinalizadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao = null)
        {
            return _servico.QuantidadeLinhasFinalizadasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
        }

        [HttpGet]
        [ActionName("QuantidadePlanejadasPorFiltroUsuario")]
        public int QuantidadePlanejadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao = null)
        {
            return _servico.QuantidadePlanejadasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
        }

        [HttpGet]
        [ActionName("QuantidadeTrocasPorFiltroUsuario")]
        public int QuantidadeTrocasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao = null)
        {
            return _servico.QuantidadeTrocasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
        }

        /// <summary>
        /// O filtro vem no corpo e a página na url; o cliente lê a resposta como texto e a
        /// desserializa em ListaPaginada&lt;Fcv&gt;, por isso a lista vai em json.
        /// </summary>
        [HttpPost]
        [ActionName("CarregarLinhasTabelasPorFiltroUsuario")]
        public string CarregarLinhasTabelasPorFiltroUsuario(FiltroUsuario filtro, int indice, int quantidade, int codigoEmpresa)
        {
            // The service method, CarregarLinhasTabelasPorDataFinalizacao, has a different name
            // from the action. It receives the body filter plus indice, quantidade and
            // codigoEmpresa from the url. Its result is returned as a string, the same way as
            // TempoRealCarregarFiltros.
            var fcvs = _servico.CarregarLinhasTabelasPorDataFinalizacao(filtro, indice, quantidade, codigoEmpresa);
            return fcvs.ToJson();
        }

        [HttpGet]
        [ActionName("CarregarLinhasPorUsuario")]
        public IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            return _servico.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
        }

        /// <summary>
        /// Chosen over the OData action of the same name when both regraOrigem and codigoEmpresa
        /// are in the query string, since neither has a default value.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarJustificativas")]
        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            return _servico.CarregarJustificativas(regraOrigem, codigoEmpresa);
        }

        /// <summary>
        /// Takes no parameters and returns the service's integers as a bare list.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarEventoLinha")]
        public IEnumerable<int> CarregarEventoLinha()
        {
            return _servico.CarregarEventoLinha();
        }

        #endregion

        #region [ Historico ]

        [HttpGet]
        [ActionName("CarregarRastreamentosHistoricosDataInferior")]
        public DateTime CarregarRastreamentosHistoricosDataInferior(int codigoVeiculo, DateTime dataMaxima)
        {
            // Calls the service's BuscarDataRegistroInferior. The return type is a non-nullable
            // DateTime, so the response always carries a date value.
            return _servico.BuscarDataRegistroInferior(codigoVeiculo, dataMaxima);
        }

        [HttpGet]
        [ActionName("CarregarUltimosHistoricosPorQuantidade")]
        public IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            // quantidade is passed through as received; no bound is applied here.
            return _servico.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
        }

        [HttpGet]
        [ActionName("CarregarHistoricoAlarmePorQuantidade")]
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAlarmePorQuantidade(int codigoVeiculo, DateTime dataHoraAlarme, int quantidadeDias, int numeroRegistros)
        {
            // The alarm moment, day window and record count are all required and are forwarded in
            // the same order as the url parameters.
            return _servico.CarregarHistoricoAlarmePorQuantidade(codigoVeiculo, dataHoraAlarme, quantidadeDias, numeroRegistros);
        }

        [HttpGet]
        [ActionName("CarregarHistoricoContextoFcv")]
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarHistoricoContextoFcv(codigoVeiculo, dataInicio, dataFim);
        }

        [HttpGet]
        [ActionName("CarregarHistoricoAdicional")]
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intervaloHoras)
        {
            // condicaoBuscaHistorico is bound from the query string into CondicaoBuscaHistorico.
            // It is forwarded together with quantidade and intervaloHoras.
            return _servico.CarregarHistoricoAdicional(codigoVeiculo, dataBusca, condicaoBuscaHistorico, quantidade, intervaloHoras);
        }

        #endregion

        #region [ Enlaces, terminais e pontos ]

        [HttpGet]
        [ActionName("CarregarLinhasEnlacesComEnlacesItinerariosList")]
        public IEnumerable<LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerariosList(string codigosLinhas)
        {
            // codigosLinhas arrives as one raw string, and how it is split is left to the service.
            return _servico.CarregarLinhasEnlacesComEnlacesItinerariosList(codigosLinhas);
        }

        [HttpGet]
        [ActionName("CarregarLinhasEnlacesETerminais")]
        public IEnumerable<LinhaEnlace> CarregarLinhasEnlacesETerminais(int codigoLinha)
        {
            return _servico.CarregarLinhasEnlacesETerminais(codigoLinha);
        }

        [HttpGet]
        [ActionName("CarregarItinerarioEnlaces")]
        public IEnumerable<LinhaEnlace> CarregarItinerarioEnlaces(int codigoLinha, int codigoGrupoEntidade)
        {
            return _servico.CarregarItinerarioEnlaces(codigoLinha, codigoGrupoEntidade);
        }

        [HttpGet]
        [ActionName("CarregarEnlacesDesviosPorEnlaces")]
        public IEnumerable<EnlaceDesvio> CarregarEnlacesDesviosPorEnlaces([FromUri] List<int> list)
        {
            // The query key is the parameter name, so the url must repeat list, for example
            // ?list=3&list=8.
            return _servico.CarregarEnlacesDesviosPorEnlaces(list);
        }

        [HttpGet]
        [ActionName("CarregarLinhasEntidadesDicionario")]
        public IEnumerable<LinhaEntidade> CarregarLinhasEntidadesDicionario([FromUri] List<string> linhasEGrupos)
        {
            // Each entry of linhasEGrupos comes from a repeated linhasEGrupos query key. The list
            // is handed to the service's non-OData CarregarLinhasEntidades.
            return _servico.CarregarLinhasEntidades(linhasEGrupos);
        }

        [HttpGet]
        [ActionName("CarregarFormasPlotagemAlarme")]
        public IEnumerable<Forma> CarregarFormasPlotagemAlarme(string formas)
        {
            // formas is one string, forwarded whole to the service.
            return _servico.CarregarFormasPlotagemAlarme(formas);
        }

        [HttpGet]
        [ActionName("CarregarPontosOnibusPorEnlaces")]
        public IEnumerable<PontosOnibusCoordenadas> CarregarPontosOnibusPorEnlaces([FromUri] List<int> enlaces)
        {
            return _servico.CarregarPontosOnibusPorEnlaces(enlaces);
        }

        [HttpGet]
        [ActionName("CarregarBatidasRFIDS")]
        public IEnumerable<LinhaTerminalPontoOnibus> CarregarBatidasRFIDS(int codigoTerminal, int codigoPontoOnibus)
        {
            return _servico.CarregarBatidasRFIDS(codigoTerminal, codigoPontoOnibus);
        }

        [HttpGet]
        [ActionName("CarregarBatidasRFIDSPorPontoOnibus")]
        public IEnumerable<LinhaTerminalPontoOnibusOP> CarregarBatidasRFIDSPorPontoOnibus(int codigoPontoOnibus, int codigoFCV)
        {
            // Calls the service's CarregarBatidasRFIDSPorFCV, passing codigoPontoOnibus first and
            // codigoFCV second.
            return _servico.CarregarBatidasRFIDSPorFCV(codigoPontoOnibus, codigoFCV);
        }

        [HttpGet]
        [ActionName("CarregarBatidasRFIDSPorTerminal")]
        public IEnumerable<LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDSPorTerminal(int codigoTerminal)
        {
            return _servico.CarregarBatidasRFIDSPorTerminal(codigoTerminal);
        }

        #endregion

        #region [ Gestao de frota ]

        /// <summary>
        /// Every action in the fleet-management region reads from _gestaoFrotaConsultaServico
        /// rather than _servico.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarLinhasTabelasComVeiculos")]
        public IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasComVeiculos(int codigoUsuario)
        {
            return _gestaoFrotaConsultaServico.CarregarLinhasTabelasComVeiculos(codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarLinhaTabelaParaGestaoFrota")]
        public IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhaTabelaParaGestaoFrota(int codigoUsuario, int codigoLinhaTabela)
        {
            return _gestaoFrotaConsultaServico.CarregarLinhaTabelaParaGestaoFrota(codigoUsuario, codigoLinhaTabela);
        }

        [HttpGet]
        [ActionName("CarregarVeiculosDisponiveisTrocaLinhaTabela")]
        public IEnumerable<Veiculo> CarregarVeiculosDisponiveisTrocaLinhaTabela(int codigoUsuario)
        {
            // Calls the service's CarregarVeiculosDisponiveis with only the user code.
            return _gestaoFrotaConsultaServico.CarregarVeiculosDisponiveis(codigoUsuario);
        }

        [HttpGet]
        [ActionName("CarregarJornadasTrocasEfetuadas")]
        public IEnumerable<LinhaJornadaTrocaVeiculo> CarregarJornadasTrocasEfetuadas(DateTime dataAte)
        {
            // dataAte is the only value passed to the service.
            return _gestaoFrotaConsultaServico.CarregarJornadasTrocasEfetuadas(dataAte);
        }

        #endregion

        #region [ Lista de exclusao ]

        /// <summary>
        /// Every action in the exclusion-list region reads from _listaExclusaoConsultaServico.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarProjetosFCV")]
        public IEnumerable<Projeto> CarregarProjetosFCV(int codigoEmpresa)
        {
            return _listaExclusaoConsultaServico.CarregarProjetosFCV(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarProjetoLinhaEnlaceComListaExclusaoEntidades")]
        public IEnumerable<ProjetoLinha> CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(int codigoProjetoFCV)
        {
            // The FCV project code is the only input; the service returns the project lines it
            // loads for it.
            return _listaExclusaoConsultaServico.CarregarProjetoLinhaEnlaceComListaExclusaoEntidades(codigoProjetoFCV);
        }

        #endregion
    }
}
