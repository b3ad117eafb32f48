#region

using System;
using System.Collections.Generic;
using System.Linq;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura.Geral;
using FiltroUsuario = Contexto.Comum.Entidades.FiltroUsuario;
using Forma = Contexto.Operacao.Entidades.Forma;
using Veiculo = Contexto.Operacao.Entidades.Veiculo;

#endregion

namespace Dominio.Operacao.Servicos.Aplicacao
{
    /// <summary>
    /// Consultas que o cache repassa ao serviço de consulta que o criou. Justificativas, tipos de
    /// veículo, rotogramas e linhas-entidade mudam pouco: ficam no cache por
    /// <see cref="MinutosExpiracao"/> minutos; as operações por empresa saem da lista de operações
    /// em cache quando ela existe.
    /// </summary>
    public partial class OperacaoConsultaServicoCache
    {
        #region Variáveis

        /// <summary>
        /// Absolute expiry counted from insertion. An entry stored at 14:00 is dropped at 14:10
        /// however often it is read, so changes show up at most ten minutes late.
        /// </summary>
        private const int MinutosExpiracao = 10;

        /// <summary>
        /// Every query not wrapped in CarregarOuBuscar goes to this service on each call.
        /// </summary>
        private readonly IOperacaoConsultaServico _servico;

        #endregion

        /// <summary>
        /// servico é o serviço de consulta que usa este cache; as consultas que o cache não guarda
        /// são feitas por ele.
        /// </summary>
        public OperacaoConsultaServicoCache(ICache cache, IOperacaoConsultaServico servico)
            : this(cache)
        {
            // The cache goes to the chained constructor; only the service is kept here.
            _servico = servico;
        }

        #region Auxiliares

        /// <summary>
        /// The method name keeps queries with equal arguments apart. Arguments are joined with "_"
        /// by their string form, and a null argument becomes empty. For example,
        /// ("CarregarRotogramas", 5) gives "OperacaoConsultaServicoCache_CarregarRotogramas_5".
        /// </summary>
        private static string ChaveConsulta(string consulta, params object[] argumentos)
        {
            return $"OperacaoConsultaServicoCache_{consulta}_{string.Join("_", argumentos)}";
        }

        /// <summary>
        /// A null result is never stored, so a query that keeps returning null reaches the service
        /// on every call. An empty list is not null, so it is cached for the full expiry like any
        /// other result.
        /// </summary>
        private T CarregarOuBuscar<T>(string chave, Func<T> buscar) where T : class
        {
            // Null from the cache is treated as a miss; a stored value is returned without calling
            // the service.
            var retorno = _cache.Carregar<T>(chave);
            if (retorno != null)
                return retorno;

            retorno = buscar();
            if (retorno != null)
                _cache.AdicionarComExpiracao(chave, retorno, DateTimeOffset.Now.AddMinutes(MinutosExpiracao));

            return retorno;
        }

        #endregion

        #region Operacoes

        /// <summary>
        /// Filtra a lista de operações em cache; sem ela, a consulta é repassada.
        /// </summary>
        public IEnumerable<Contexto.Comum.Entidades.Operacoes> CarregarOperacoesPorEmpresa(int codigoEmpresa)
        {
            // Only a null from CarregarOperacoes sends the query to the service. A cached list
            // with no operation for this company yields an empty list, not a service call.
            var operacoes = CarregarOperacoes();
            return operacoes != null
                ? operacoes.Where(o => o.CodigoEmpresa == codigoEmpresa).ToList()
                : _servico.CarregarOperacoesPorEmpresa(codigoEmpresa);
        }

        #endregion

        #region Consultas repassadas

        /// <summary>
        /// The methods below only forward their arguments. forceDb, removals and RemoverFcvCache
        /// reach the service unchanged and evict nothing from this cache.
        /// </summary>
        public IEnumerable<VeiculoUltimaPosicao> CarregarVeiculoUltimaPosicao(int codigoVeiculo)
        {
            return _servico.CarregarVeiculoUltimaPosicao(codigoVeiculo);
        }

        public List<LinhaTerminal> CarregarFormasPorFcv(int codigoLinhaTabela)
        {
            return _servico.CarregarFormasPorFcv(codigoLinhaTabela);
        }

        public List<LinhaEnlace> CarregarEnlacesPorCodigoLinhaFcv(int codigoLinhaTabela)
        {
            return _servico.CarregarEnlacesPorCodigoLinhaFcv(codigoLinhaTabela);
        }

        public List<LinhaEnlace> CarregarEnlacesPorCodigoLinhasFcv(List<int> codigosLinhas)
        {
            return _servico.CarregarEnlacesPorCodigoLinhasFcv(codigosLinhas);
        }

        public List<LinhaEnlace> CarregarEnlacesPorListaCodigoLinhasFcv(List<int> codigosLinhas)
        {
            return _servico.CarregarEnlacesPorListaCodigoLinhasFcv(codigosLinhas);
        }

        public FcvDE CarregarFcv(int codigo, bool forceDb = false)
        {
            return _servico.CarregarFcv(codigo, forceDb);
        }

        public List<HistoricoDE> CarregarHistoricoPorDataEReferencia(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim, TimeSpan extraTempo, DateTime referencia)
        {
            return _servico.CarregarHistoricoPorDataEReferencia(codigoVeiculo, dataHoraInicio, dataHoraFim, extraTempo, referencia);
        }

        public List<HistoricoDE> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim)
        {
            return _servico.CarregarHistoricoPorData(codigoVeiculo, dataHoraInicio, dataHoraFim);
        }

        public IEnumerable<HistoricoDE> CarregarHistoricoAlarmePorQuantidade(int codigoVeiculo, DateTime dataHoraAlarme, int quantidadeDias, int numeroRegistros)
        {
            return _servico.CarregarHistoricoAlarmePorQuantidade(codigoVeiculo, dataHoraAlarme, quantidadeDias, numeroRegistros);
        }

        public VeiculoAlarme CarregarAlarmePorCodigo(int codigoAlarme)
        {
            return _servico.CarregarAlarmePorCodigo(codigoAlarme);
        }

        public LinhaTerminal CarregarLinhaTerminalPorCodigo(int codigoLinhaTerminal)
        {
            return _servico.CarregarLinhaTerminalPorCodigo(codigoLinhaTerminal);
        }

        public List<LinhaTerminal> CarregarTerminaisDoAlarmeEFcv(int codigoLinhaTabela, VeiculoAlarme veiculoAlarme)
        {
            return _servico.CarregarTerminaisDoAlarmeEFcv(codigoLinhaTabela, veiculoAlarme);
        }

        public List<LinhaMotorista> CarregarMotoristas(int codigoLinhaTabela)
        {
            return _servico.CarregarMotoristas(codigoLinhaTabela);
        }

        public List<LinhaCobrador> CarregarCobradores(int codigoLinhaTabela)
        {
            return _servico.CarregarCobradores(codigoLinhaTabela);
        }

        public LinhaMotorista CarregarMotorista(int codigoLinhaTabela, DateTime horaEntrada, DateTime horaSaida)
        {
            return _servico.CarregarMotorista(codigoLinhaTabela, horaEntrada, horaSaida);
        }

        public LinhaCobrador CarregarCobrador(int codigoLinhaTabela, DateTime horaEntrada, DateTime horaSaida)
        {
            return _servico.CarregarCobrador(codigoLinhaTabela, horaEntrada, horaSaida);
        }

        public List<LinhaTerminal> CarregarFormasPorFcvEGrupoEntidade(int fcv, int codGE)
        {
            return _servico.CarregarFormasPorFcvEGrupoEntidade(fcv, codGE);
        }

        public Veiculo CarregarVeiculoPorCodigoComEmpresa(int codigoVeiculo)
        {
            return _servico.CarregarVeiculoPorCodigoComEmpresa(codigoVeiculo);
        }

        public IEnumerable<Justificativas> CarregarPorVinculacao(int codigoVinculacao)
        {
            // ToList stores the results themselves rather than a sequence that could run its query
            // again on each enumeration. The null-conditional keeps a null result null, so it is
            // not cached.
            return CarregarOuBuscar(ChaveConsulta(nameof(CarregarPorVinculacao), codigoVinculacao), () => _servico.CarregarPorVinculacao(codigoVinculacao)?.ToList());
        }

        public IEnumerable<Justificativas> CarregarJustificativaPorRegraOrigem(string regraOrigem)
        {
            // A null regraOrigem still builds a key, ending in "_", and is cached like any other
            // rule.
            return CarregarOuBuscar(ChaveConsulta(nameof(CarregarJustificativaPorRegraOrigem), regraOrigem), () => _servico.CarregarJustificativaPorRegraOrigem(regraOrigem)?.ToList());
        }

        public IEnumerable<Periodo> CarregarPeriodosPorVeiculo(int codigoVeiculo, int codigoOperacao)
        {
            return _servico.CarregarPeriodosPorVeiculo(codigoVeiculo, codigoOperacao);
        }

        public IEnumerable<VeiculoAlarme> CarregarAlarmesFilhos(int codigoAlarmePai)
        {
            return _servico.CarregarAlarmesFilhos(codigoAlarmePai);
        }

        public List<AlarmesMotorista> CarregarAlarmesMotoristaPorFCV(int codigoFCV)
        {
            return _servico.CarregarAlarmesMotoristaPorFCV(codigoFCV);
        }

        public List<CorrecaoLinhaTerminal> CarregarCorrecoesTerminaisPorFCV(int codigoFCV)
        {
            return _servico.CarregarCorrecoesTerminaisPorFCV(codigoFCV);
        }

        public IEnumerable<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificativa)
        {
            // The list is joined with "," into one key argument, so order matters: [3, 7] and [7,
            // 3] are cached separately. A null list throws in string.Join before the service is
            // called.
            return CarregarOuBuscar(ChaveConsulta(nameof(CarregarPorCodigoVinculacaoJustificativaRegraOrigem), regraOrigem, string.Join(",", listaVinculacaoJustificativa)), () => _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, listaVinculacaoJustificativa)?.ToList());
        }

        public IEnumerable<FcvOP> CarregarTodasFCVs()
        {
            return _servico.CarregarTodasFCVs();
        }

        public FcvOP CarregarFCVTempoReal(int codigoFCV)
        {
            return _servico.CarregarFCVTempoReal(codigoFCV);
        }

        public IEnumerable<FcvOP> CarregarConjuntoFCVs(string codigosFCVs)
        {
            return _servico.CarregarConjuntoFCVs(codigosFCVs);
        }

        public IEnumerable<VeiculoAlarme> CarregarAlarmesPorFCV(int codigoFCV)
        {
            return _servico.CarregarAlarmesPorFCV(codigoFCV);
        }

        public FiltrosDisponiveisOP CarregarFiltrosDisponiveis(List<int> operacoesUsuario, List<Contexto.Comum.Entidades.UsuarioLinhas> linhasUsuario, int codigoEmpresa)
        {
            return _servico.CarregarFiltrosDisponiveis(operacoesUsuario, linhasUsuario, codigoEmpresa);
        }

        public FiltrosDisponiveisFI CarregarFiltroFinalizadoDisponivel(DateTime dataReferencia, int codigoUsuario, int codigoVinculacao, int codigoEmpresa)
        {
            return _servico.CarregarFiltroFinalizadoDisponivel(dataReferencia, codigoUsuario, codigoVinculacao, codigoEmpresa);
        }

        public ListaPaginada<Fcv> CarregarFcvsFinalizadasPorFiltro(FiltroUsuario filtro, int indice, int quantidade, int codigoEmpresa)
        {
            return _servico.CarregarFcvsFinalizadasPorFiltro(filtro, indice, quantidade, codigoEmpresa);
        }

        public int QuantidadeLinhasFinalizadasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            return _servico.QuantidadeLinhasFinalizadasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
        }

        public int QuantidadePlanejadaPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            return _servico.QuantidadePlanejadaPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
        }

        public int QuantidadeTrocasPorFiltroUsuario(int codigoUsuario, int codigoEmpresa, DateTime? dataExecucao)
        {
            return _servico.QuantidadeTrocasPorFiltroUsuario(codigoUsuario, codigoEmpresa, dataExecucao);
        }

        public IEnumerable<PontosOnibusCoordenadas> CarregarPontosOnibusPorEnlaces(List<int> codigosEnlaces)
        {
            return _servico.CarregarPontosOnibusPorEnlaces(codigosEnlaces);
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            // The result is stored as returned, without materializing; an unknown code that yields
            // null is queried again on every call.
            return CarregarOuBuscar(ChaveConsulta(nameof(CarregarTiposVeiculosPorCodigo), codigoTipoVeiculo), () => _servico.CarregarTiposVeiculosPorCodigo(codigoTipoVeiculo));
        }

        public List<BatidaRFID> CarregarBatidasRFIDS(int codigoTerminal, int codigoPontoOnibus)
        {
            return _servico.CarregarBatidasRFIDS(codigoTerminal, codigoPontoOnibus);
        }

        public List<RegistroRFID> CarregarBatidasRFIDSPorFCV(int codigoPontoOnibus, int codigoFCV)
        {
            return _servico.CarregarBatidasRFIDSPorFCV(codigoPontoOnibus, codigoFCV);
        }

        public IEnumerable<LinhaTerminalPontoOnibusRFID> CarregarBatidasRFIDSPorTerminal(int codigoTerminal)
        {
            return _servico.CarregarBatidasRFIDSPorTerminal(codigoTerminal);
        }

        public IEnumerable<Contexto.Operacao.Entidades.UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            return _servico.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
        }

        public IEnumerable<HistoricoDE> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            return _servico.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
        }

        public IEnumerable<HistoricoDE> CarregarHistoricoPorPeriodo(int codigoVeiculo, DateTime dataIni, DateTime dataFim)
        {
            return _servico.CarregarHistoricoPorPeriodo(codigoVeiculo, dataIni, dataFim);
        }

        public IEnumerable<HistoricoDE> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intervaloHoras)
        {
            return _servico.CarregarHistoricoAdicional(codigoVeiculo, dataBusca, condicaoBuscaHistorico, quantidade, intervaloHoras);
        }

        public IEnumerable<HistoricoDE> CarregarHistoricoContextoFcv(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarHistoricoContextoFcv(codigoVeiculo, dataInicio, dataFim);
        }

        public VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme)
        {
            return _servico.CarregarAlarmePorCodigoDetalhes(codigoAlarme);
        }

        public VeiculoAlarme CarregarAlarmePorCodigoSemTerminal(int codigoAlarme)
        {
            return _servico.CarregarAlarmePorCodigoSemTerminal(codigoAlarme);
        }

        public LinhaTabela CarregarFcvComAlarmes(int codigoFcv)
        {
            return _servico.CarregarFcvComAlarmes(codigoFcv);
        }

        public ContadorAlarmes CarregarContadorPorFCV(int codigo, int codigoUsuario)
        {
            return _servico.CarregarContadorPorFCV(codigo, codigoUsuario);
        }

        public IList<EnlaceDesvio> CarregarEnlacesDesviosPorEnlaces(List<int> enlaces)
        {
            return _servico.CarregarEnlacesDesviosPorEnlaces(enlaces);
        }

        public IEnumerable<Forma> CarregarFormasPlotagemAlarme(string formas)
        {
            return _servico.CarregarFormasPlotagemAlarme(formas);
        }

        public IList<VeiculoAlarme> CarregarVeiculosAlarmesPorLinhaTabela(int codLinhaTabela, int nivelAcesso)
        {
            return _servico.CarregarVeiculosAlarmesPorLinhaTabela(codLinhaTabela, nivelAcesso);
        }

        public IEnumerable<LinhaTerminal> CarregarTerminaisPorFCV(int codigoFCV)
        {
            return _servico.CarregarTerminaisPorFCV(codigoFCV);
        }

        public IList<Rotograma> CarregarRotogramas(int codigoLinha)
        {
            // Cached per line only, so every caller asking for the same line gets the entry stored
            // for it during the ten minutes.
            return CarregarOuBuscar(ChaveConsulta(nameof(CarregarRotogramas), codigoLinha), () => _servico.CarregarRotogramas(codigoLinha)?.ToList());
        }

        public IList<LinhaEntidade> CarregarLinhasEntidadesPorLinhaEGrupoEntidade(int codigoLinha, int codigoGrupoEntidade)
        {
            return CarregarOuBuscar(ChaveConsulta(nameof(CarregarLinhasEntidadesPorLinhaEGrupoEntidade), codigoLinha, codigoGrupoEntidade), () => _servico.CarregarLinhasEntidadesPorLinhaEGrupoEntidade(codigoLinha, codigoGrupoEntidade)?.ToList());
        }

        /// <summary>
        /// This list overload is never cached, even when it asks for pairs the other overload
        /// already holds.
        /// </summary>
        public IList<LinhaEntidade> CarregarLinhasEntidadesPorLinhaEGrupoEntidade(IList<string> linhasEGrupos)
        {
            return _servico.CarregarLinhasEntidadesPorLinhaEGrupoEntidade(linhasEGrupos);
        }

        public bool ExisteConvocacaoParaAlarme(int codigoAlarme)
        {
            return _servico.ExisteConvocacaoParaAlarme(codigoAlarme);
        }

        public bool ExisteConvocacaoParaAlarme(IEnumerable<int> codigosAlarmes)
        {
            return _servico.ExisteConvocacaoParaAlarme(codigosAlarmes);
        }

        public IList<VeiculoAlarmeInfDin> CarregarVeiculosAlarmesInfDinPorCodigoAlarme(int codigoVeiculoAlarme)
        {
            return _servico.CarregarVeiculosAlarmesInfDinPorCodigoAlarme(codigoVeiculoAlarme);
        }

        public Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo)
        {
            return _servico.CarregarVeiculoPorCodigo(codigoVeiculo);
        }

        public ListaJustificativas CarregarPorRegraOrigem(string regraOrigem, int codigoEmpresa)
        {
            // Keyed by rule and company, so the same rule for two companies occupies two entries.
            return CarregarOuBuscar(ChaveConsulta(nameof(CarregarPorRegraOrigem), regraOrigem, codigoEmpresa), () => _servico.CarregarPorRegraOrigem(regraOrigem, codigoEmpresa));
        }

        public List<LinhaEnlace> CarregarEnlacesPorCodigoLinhaFcvTeste(int codigoLinhaTabela)
        {
            return _servico.CarregarEnlacesPorCodigoLinhaFcvTeste(codigoLinhaTabela);
        }

        public TerminalTrocaOP CarregarTerminalTrocaPorFCV(int fcv)
        {
            return _servico.CarregarTerminalTrocaPorFCV(fcv);
        }

        public HistoricoExecucaoFCVQuery CarregarHistoricoExecucaoFCV(int fcv)
        {
            return _servico.CarregarHistoricoExecucaoFCV(fcv);
        }

        public List<int> CarregarEventoLinhaConsulta()
        {
            return _servico.CarregarEventoLinhaConsulta();
        }

        public void RemoverFcv(int fcv)
        {
            _servico.RemoverFcv(fcv);
        }

        public bool RemoverFcvsControle(int fcv)
        {
            return _servico.RemoverFcvsControle(fcv);
        }

        public List<LinhaEnlace> CarregarItinerarioEnlaces(int codigoLinha, int codigoGrupoEntidade)
        {
            return _servico.CarregarItinerarioEnlaces(codigoLinha, codigoGrupoEntidade);
        }

        public void RemoverFcvCache(int codigoFCV)
        {
            _servico.RemoverFcvCache(codigoFCV);
        }

        #endregion
    }
}
