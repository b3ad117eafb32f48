/*
 * Declares the query contract that the operations domain uses to load its data: vehicles, drivers
 * and conductors, alarms, tracking history, lines, links, terminals, bus stops and FCVs. It also
 * provides per-user counters and two FCV removals. Many members take ODataQueryOptions, so the
 * caller's OData filter, order and paging are passed down to the implementation. Other members
 * take lists of codes, a single code, or paging pairs. Because the interface extends IDisposable,
 * callers should dispose an implementation once they are done with it.
 */
using System;
using System.Collections.Generic;
using System.Web.Http.OData.Query;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;

namespace Dominio.Operacao.Contratos.Dados
{
    public interface IOperacaoConsultaServicoDados : IDisposable
    {
        IEnumerable<LinhaCobrador> CarregarCobradoresFcvs(List<int> codigoFcv);

        IEnumerable<LinhaMotorista> CarregarMotoristasFcvs(List<int> codigoFcv);

        IEnumerable<VeiculoAlarme> CarregarAlarmesPorFCVs(List<int> codigoFCV);

        IEnumerable<Veiculo> CarregarVeiculos(List<int> codigosVeiculo);

        IEnumerable<RastreamentoHistorico> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim);

        /// <summary>
        /// Pages by indice and quantidade, unlike the first/skip pairs used elsewhere, and returns
        /// the page wrapped in ListaPaginada instead of a bare sequence.
        /// </summary>
        ListaPaginada<Fcv> CarregarLinhasTabelasPorDataFinalizacao(FiltroUsuario filtro, int indice, int quantidade, int codigoEmpresa);

        /// <summary>
        /// dataExecucao is nullable, so callers may leave the date out; how a missing date is
        /// treated is up to the implementation.
        /// </summary>
        int QuantidadeLinhasFinalizadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao);

        int QuantidadePlanejadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao);

        int QuantidadeTrocasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao);

        ContadorAlarmes CarregarContadorAlarmesPorFcvEUsuario(int codigoFcv, int codigoUsuario);

        IEnumerable<FcvOP> CarregarTodasFCVs();

        FcvOP CarregarFCV(int codigoFCV);

        /// <summary>
        /// Takes its codes packed into one string, whereas CarregarCobradoresFcvs and similar
        /// members take a List&lt;int&gt;.
        /// </summary>
        IEnumerable<FcvOP> CarregarConjuntoFCVs(string codigosFCVs);

        IEnumerable<VeiculoAlarme> CarregarAlarmesPorFCV(int codigoFCV);

        /// <summary>
        /// The fully qualified name pins this to the Contexto.Comum type. The unqualified Operacoes
        /// in CarregarOperacoesPorCodigo and CarregarOperacoesOData resolves through this file's
        /// using directives instead.
        /// </summary>
        IEnumerable<Contexto.Comum.Entidades.Operacoes> CarregarOperacoes();

        FiltrosDisponiveisOP CarregarFiltrosDisponiveis(List<int> operacoesUsuario, List<int> list, int codigoEmpresa);
        Veiculo CarregarVeiculo(int codigoVeiculo);

        IEnumerable<LinhaMotorista> CarregarLinhasMotoristasPorFcv(int codigoFCV);

        IEnumerable<Veiculo> CarregarTodosVeiculos(int codigoEmpresa);

        IEnumerable<TipoVeiculo> CarregarTodosTiposVeiculos(int codigoEmpresa);

        IEnumerable<LinhaTerminal> CarregarLinhasTerminaisFormas(ODataQueryOptions queryOptions);

        IEnumerable<ServicoEventos> CarregarServicosEventosSinoticoTerminais(int campoLinha, int campoServico);

        IEnumerable<LinhaEnlace> CarregarLinhasEnlacesPorCodigoLinha(int codigoLinha);

        /// <summary>
        /// The argument order is first and then skip; swapping two plain ints still compiles, so
        /// callers must keep this order.
        /// </summary>
        IEnumerable<FcvOP> CarregarTodasFCVsPaginado(int first, int skip);

        IEnumerable<LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerarios(ODataQueryOptions queryOptions);

        IEnumerable<LinhaEnlace> CarregarLinhasEnlacesComEnlacesItinerariosList(string codigosLinhas);

        IEnumerable<FcvOP> CarregarTodasFCVsAtivasInativas();

        /// <summary>
        /// This overload pages the same set as the parameterless CarregarTodasFCVsAtivasInativas,
        /// with the same first/skip order.
        /// </summary>
        IEnumerable<FcvOP> CarregarTodasFCVsAtivasInativas(int first, int skip);

        IEnumerable<LinhaEnlace> CarregarItinerarioEnlaces(int codigoLinha, int codigoGrupoEntidade);

        IEnumerable<Linha> CarregarLinhas(List<int> codigosLinha);

        IEnumerable<Operacoes> CarregarOperacoesPorCodigo(List<int> codigosOperacoes);

        LinhaTabela CarregarLinhasTabelasComRelacionamentos(int codigoFcv);

        FiltrosDisponiveisFI CarregarItensPossiveisFiltroFinalizadosPorDia(DateTime data, int codigoUsuario, int codigoVinculacao, int codigoEmpresa);

        IEnumerable<PontosOnibusCoordenadas> CarregarPontosOnibusPorEnlaces(List<int> codigosEnlaces);

        IEnumerable<LinhaTerminalPontoOnibus> CarregarBatidasRFIDS(int codigoTerminal, int codigoPontoOnibus);

        IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions);

        IEnumerable<LinhaTerminalPontoOnibusOP> CarregarBatidasRFIDSPorFCV(int codigoPontoOnibus, int codigoFCV);

        IEnumerable<PontoOnibusTR> CarregarPontosOnibusPorLinha(int codigoLinhaEnlacePto);

        IEnumerable<LinhaEnlacePontoOnibusOP> CarregarPontosOnibusPorTerminais();

        IEnumerable<LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDSPorTerminal(int codigoTerminal);

        /// <summary>
        /// Returns a non-nullable DateTime, so callers always receive a value even when no earlier
        /// record exists.
        /// </summary>
        DateTime BuscarDataRegistroInferior(int codigoVeiculo, DateTime dataMaxima);

        IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao);

        IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmesComTerminal(ODataQueryOptions queryOptions);

        IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade);

        /// <summary>
        /// The search is bounded twice, once by a number of days and once by a number of records.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarHistoricoAlarmePorQuantidade(int codigoVeiculo, DateTime dataHoraAlarme, int quantidadeDias, int numeroRegistros);

        IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions);

        AlarmeEvento CarregarAlarmeEvento(int codigoVeiculoAlarme);

        IEnumerable<VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicao(ODataQueryOptions queryOptions);

        IEnumerable<LinhaMotorista> CarregarMotoristas(int codigoFcv);

        IEnumerable<LinhaCobrador> CarregarCobradores(int codigoFcv);

        IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmesSemTerminal(ODataQueryOptions queryOptions);

        IEnumerable<LinhaMotorista> CarregarLinhasMotoristas(ODataQueryOptions queryOptions);

        IEnumerable<LinhaCobrador> CarregarLinhasCobradores(ODataQueryOptions queryOptions);
        IEnumerable<Veiculo> CarregarVeiculosComEmpresa(ODataQueryOptions queryOptions);

        IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions);

        IEnumerable<Periodo> CarregarPeriodos(ODataQueryOptions queryOptions);

        IEnumerable<AlarmesMotorista> CarregarAlarmesMotorista(ODataQueryOptions queryOptions);

        IEnumerable<CorrecaoLinhaTerminal> CarregarCorrecoesLinhasTerminais(ODataQueryOptions queryOptions);

        IEnumerable<RastreamentoHistorico> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);

        /// <summary>
        /// Every alias in CondicaoBuscaHistorico equals Posterior, Anterior or Completo. For
        /// example, Depois, Igual and PeriodoExecucao all equal Posterior (1), so an implementation
        /// cannot tell them apart.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intervaloHoras);

        IEnumerable<Operacoes> CarregarOperacoesOData(ODataQueryOptions queryOptions);

        IEnumerable<Veiculo> CarregarVeiculosComTipo(ODataQueryOptions queryOptions);

        IEnumerable<VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigo(int codigoVeiculoAlarme);

        IEnumerable<VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(ODataQueryOptions queryOptions);

        IEnumerable<LinhaEntidade> CarregarLinhasEntidadesOData(ODataQueryOptions queryOptions);

        /// <summary>
        /// Takes a plain list of strings; the expected format of each entry is decided by the
        /// implementation.
        /// </summary>
        IEnumerable<LinhaEntidade> CarregarLinhasEntidades(IList<string> linhasEGruposDictonary);

        IEnumerable<Rotograma> CarregarRotogramas(ODataQueryOptions queryOptions);

        IEnumerable<LinhaTerminal> CarregarLinhasTerminais(ODataQueryOptions queryOptions);

        /// <summary>
        /// Returns an IList instead of an IEnumerable, so callers can index into the result and
        /// count it.
        /// </summary>
        IList<VeiculoAlarme> CarregarVeiculosAlarmesPorLinhaTabela(int codigoLinhaTabela, int nivelAcesso);

        IEnumerable<Forma> CarregarFormasPlotagemAlarme(string formas);

        IEnumerable<EnlaceDesvio> CarregarEnlacesDesviosPorEnlaces(List<int> codigosEnlaces);

        IList<LinhaTabela> CarregarLinhasTabelasComAlarmes(ODataQueryOptions queryOptions);

        IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions);

        ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa);

        /// <summary>
        /// Every argument is a string, dates included, so callers must format them before the call;
        /// the result also comes back as raw text.
        /// </summary>
        string CarregarSolicitacaoCortex(string SOLICITACAO, string CARRO, string dataInicio, string dataFim);

        IEnumerable<LinhaEnlace> CarregarLinhasEnlacesETerminais(int codigoLinha);

        TerminalTrocaOP CarregarTerminalTrocaPorFCV(int fcv);

        HistoricoExecucaoFCVQuery CarregarHistoricoExecucaoFCV(int fcv);

        /// <summary>
        /// Answers yes or no for a whole set of codes at once, rather than one code at a time.
        /// </summary>
        bool ExisteConvocacaoParaAlarme(IEnumerable<string> codigos);
        IEnumerable<int> CarregarEventoLinha();

        void RemoverFcv(int fcv);

        /// <summary>
        /// Unlike RemoverFcv, which returns nothing, this removal reports its outcome as a bool.
        /// </summary>
        bool RemoverFcvsControle(int fcv);
        List<int> CarregarTerminaisExclusao();
    }
}
