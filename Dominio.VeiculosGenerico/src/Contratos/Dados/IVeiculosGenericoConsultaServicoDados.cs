/*
 * Declares the data access operations behind the vehicle tracking read service: grid rows,
 * periodic positions, telemetry alarms and their summaries, tracking history, sectors, references
 * and passages. Some methods take explicit vehicle codes, date ranges or filter lists, and others
 * take ODataQueryOptions. Several results are lighter shapes than full entities, such as bare
 * alarm codes or a dictionary keyed by alarm event code.
 */
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.ObjetoValor.Tags;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Http.OData.Query;
using AlarmeEvento = Contexto.VeiculosGenerico.Entidades.AlarmeEvento;
using AlarmeEventoCache = Dominio.VeiculosGenerico.ObjetoValor.AlarmeEventoCache;
using OperacaoVeiculoAlarmeResumo = Contexto.VeiculosGenerico.Entidades.OperacaoVeiculoAlarmeResumo;
using Operacoes = Contexto.VeiculosGenerico.Entidades.Operacoes;
using Setor = Contexto.VeiculosGenerico.Entidades.Setor;

namespace Dominio.VeiculosGenerico.Contratos.Dados
{
    /// <summary>
    /// Data access contract; the ODataQueryOptions overloads let the query string filter, sort and
    /// page on the server.
    /// </summary>
    public interface IVeiculosGenericoConsultaServicoDados : IDisposable
    {
        /// <summary>
        /// Accepts many vehicle codes in one call, so driver session data for a whole set of
        /// vehicles comes back as one sequence.
        /// </summary>
        IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal(IEnumerable<int> codigosVeiculos);

        /// <summary>
        /// Takes no vehicle, operation or date arguments.
        /// </summary>
        IEnumerable<AlarmeEvento> CarregarAlarmesTelemetria();
        IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(ODataQueryOptions queryOptions);
        /// <summary>
        /// Parameter-based counterpart of the OData overload above; list carries the selected
        /// alarms as strings, like alarmesSelecionados in the application contract.
        /// </summary>
        IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorParametro(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> list);
        /// <summary>
        /// Takes the whole user filter object, the same Contexto.Comum type that the application
        /// method CarregarFiltroUsuarioVeiculo returns.
        /// </summary>
        IEnumerable<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(Contexto.Comum.Entidades.FiltroUsuarioVeiculo filtro);

        /// <summary>
        /// Same paging contract as the application method: first and skip page, and nulls drop the
        /// date filter.
        /// </summary>
        IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, List<int> codigosOperacoes, List<string> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip);
        /// <summary>
        /// Returns alarm codes only, taking a single operation and integer alarm types, unlike the
        /// paged overload above.
        /// </summary>
        IEnumerable<int> CarregarVeiculosCodigosAlarmes(int codigoVeiculo, int codigoOperacao, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip);

        /// <summary>
        /// status is a list of strings, the same form used by the paged telemetry query.
        /// </summary>
        IEnumerable<AlarmeTelemetria> CarregarAlarmesTelemetriaPorVeiculo(int codigoVeiculo, List<string> status);

        IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid();

        IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos();

        IEnumerable<VeiculoOperacaoRealizada> CarregarOperacoesVeiculos();

        IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos();

        /// <summary>
        /// Overload of the method above that narrows pending alarms to the given operation codes.
        /// </summary>
        IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos(List<int> codigosOperacoes);

        IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes();

        IEnumerable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions);

        IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme);

        IEnumerable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions);

        IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions);

        IEnumerable<OperacaoVinculadaVeiculo> CarregarOperacoesVinculadasVeiculos();

        /// <summary>
        /// Returns the context entity aliased at the top of the file, the same type the application
        /// contract adds to and removes from its alarm summary.
        /// </summary>
        IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo();

        /// <summary>
        /// Keyed by alarm event code so descriptions can be looked up without a query per alarm.
        /// </summary>
        Dictionary<int, AlarmeEventoCache> CarregarDescricaoAlarmeEvento();

        /// <summary>
        /// Scoped to a single vehicle and returns a concrete List rather than a lazy sequence.
        /// </summary>
        List<MotoristaCache> CarregarMotoristas(int codigoVeiculo);

        IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions);

        IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions);

        VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme);

        /// <summary>
        /// The input is a list of alarm codes, not vehicle codes.
        /// </summary>
        IEnumerable<UltimaDataAlarmeVeiculo> CarregarUltimasDatasAlarmesVeiculos(List<int> codigosAlarmes);

        /// <summary>
        /// Returns raw tracking history; the application layer exposes it as HistoricoPonto.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade);

        /// <summary>
        /// Unlike CarregarHistoricoAdicional, there is no anchor date or search direction here,
        /// only the vehicle and a count.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade);

        IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions);

        Referencias CarregarReferenciasPorCodigoOperacao(int codigoOperacao);

        TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, TipoReferencia tipoReferencia);

        Sensores CarregarSensoresPorEmpresa(int codigoEmpresa);

        /// <summary>
        /// Returns IEnumerable, while the application contract exposes a List of the same type for
        /// the same input.
        /// </summary>
        IEnumerable<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos);
        VeiculoItemGrid CarregarVeiculoComPeriodicos(int codigoVeiculo);

        /// <summary>
        /// Takes the same rule origin and company code as the application method
        /// CarregarPorCodigoVinculacaoJustificativaRegraOrigem.
        /// </summary>
        ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa);

        /// <summary>
        /// Same parameters as the application method CarregarSetores; this signature is the one
        /// named for returning sectors with coordinates.
        /// </summary>
        IEnumerable<Setor> CarregarSetoresComCoordenadas(string valor, int codigoUsuario);

        IEnumerable<Setor> CarregarSetoresUsuario(int codigoUsuario);

        IEnumerable<ReferenciaForma> ConsultaReferencias(string valor, int codigoEmpresa);

        IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem);

        DetalhesPassagem CarregarDetalhesPassagens(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);

        PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario);

        TipoVeiculo CarregarTipoVeiculosPorCodigoVeiculo(int codigoVeiculo);

        IEnumerable<SetorArea> CarregarAreasSetor(int codigoSetor);

        IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa);

        IEnumerable<MacroSetorCoordenada> CarregarCoordenadasMacroSetor(int codigoMacroSetor);

        /// <summary>
        /// The parameter is named codigoVeiculo here, while the application contract names the same
        /// argument veiculoid.
        /// </summary>
        string CarregarSetorVeiculo(int codigoVeiculo);

        /// <summary>
        /// Gives the date of the record found below dataMaxima for the vehicle, used as a lower
        /// bound for history windows.
        /// </summary>
        DateTime BuscarDataRegistroInferior(int codigoVeiculo, DateTime dataMaxima);

        /// <summary>
        /// Same signature as the application method of the same name: one vehicle and a start and
        /// end date.
        /// </summary>
        IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);
    }
}
