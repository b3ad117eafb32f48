/*
 * Declares the data contract for vehicle monitoring: driver sessions, telemetry alarms, tracking
 * history, lines, drivers, passages and maintenance, plus one deletion of driver session events.
 * Several loaders take ODataQueryOptions, so the caller's OData query supplies filtering and
 * paging. Others take explicit codes, dates, time zones and first/skip counts. The aliases below
 * fix which imported ObjetoValor namespace supplies LinhaDE, ListaJustificativas and
 * MotoristaTabVert.
 */
using System;
using System.Collections.Generic;
using System.Web.Http.OData.Query;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.Enumeradores;
using Dominio.Veiculos.ObjetoValor;
using LinhaDE = Dominio.Veiculos.ObjetoValor.LinhaDE;
using ListaJustificativas = Dominio.Veiculos.ObjetoValor.ListaJustificativas;
using MotoristaTabVert = Dominio.Comum.ObjetoValor.MotoristaTabVert;

namespace Dominio.Veiculos.Contratos.Dados
{
    /// <summary>
    /// Extending IDisposable lets a caller wrap an implementation in a using block, so it is
    /// released once the queries are done.
    /// </summary>
    public interface IVeiculosConsultaServicoDados : IDisposable
    {
        IEnumerable<SessaoLogadaMotorista> CarregarTodasSessoesLogadasMotorista();

        /// <summary>
        /// Unlike the loaders, this deletes driver session events. It takes the codes as one string
        /// rather than a list, so the caller builds that string.
        /// </summary>
        void ApagarSessoesMotoristasEventos(string codigos);

        IEnumerable<AlarmeEvento> CarregarAlarmesTelemetria();

        IEnumerable<MotoristaEvento> CarregarEstatisticosSessoesMotoristasEventos();

        IEnumerable<LinhaTabelaAtualInfo> CarregarLinhasOperacoesTempoRealSinoticoVeiculos();

        IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(ODataQueryOptions queryOptions);

        /// <summary>
        /// Non-OData variant: the period is given as an end date plus a count of earlier days, with
        /// a list of strings as a further argument.
        /// </summary>
        IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorParametro(int codigoVeiculo, System.DateTime dtAte, int diasAnteriores, List<string> list);

        IEnumerable<VeiculoAlarmeRastreamentoGeral> CarregarAlarmesVeiculosRastreamentoGeral(FiltroUsuarioVeiculo filtro);

        /// <summary>
        /// Paged variant where first and skip select the page; the date, time zone and maiorQue
        /// flag are nullable, so each can be left unset.
        /// </summary>
        IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo, List<int> codigosOperacoes, List<int> alarmesSelecionados, List<string> status, System.DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, int nivelAcesso);

        IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricosOData(ODataQueryOptions queryOptions);

        /// <summary>
        /// Same filter shape as the paged alarm query, but for a single operation and without time
        /// zone or access level, returning only integer codes.
        /// </summary>
        IEnumerable<int> CarregarVeiculosCodigosAlarmes(int codigoVeiculo, int codigoOperacao, List<int> alarmesSelecionados, List<string> status, System.DateTime? dataHora, bool? maiorQue, int first, int skip);

        IEnumerable<AlarmeTelemetria> CarregarAlarmesTelemetriaPorVeiculo(int codigoVeiculo, List<string> status);

        IEnumerable<StatusAtualizacao> CarregarStatusVeiculos();

        /// <summary>
        /// Returns one record for a single alarm code rather than a collection.
        /// </summary>
        VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme);

        /// <summary>
        /// Start, end and both time zones are nullable, so each bound can be omitted.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(int codigoVeiculo, System.DateTime? dataInicio, System.DateTime? dataFim, int? timezoneInicial, int? timezoneFinal);

        IEnumerable<Referencia> CarregarMotoristas();

        IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid();

        IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos();

        IEnumerable<VeiculoOperacaoRealizada> CarregarOperacoesVeiculos();

        IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos();

        /// <summary>
        /// Overload of the pending-alarm summary, narrowed to the given operation codes.
        /// </summary>
        IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos(List<int> codigosOperacoes);

        IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes();

        IEnumerable<OperacaoVeiculoAlarmePendentes> RecalcularTotalAlarmesPendentesReprocessamento(List<int> veiculos);

        IEnumerable<AlarmeEventoSom> CarregarSonsAlarmes();

        VeiculoItemGrid CarregarVeiculoComPeriodicos(int codigoVeiculo);

        AlarmesPendentes CarregarAtualizacaoAlarme(int codigoEmpresa);

        IEnumerable<Linha> CarregarLinhasPorCodigos(List<int> codigos);

        IEnumerable<VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(ODataQueryOptions queryOptions);

        VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme);

        IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, System.DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intevaloHorasPontosHistorico, bool usarGMT);

        IEnumerable<Justificativas> CarregarJustificativasOData(ODataQueryOptions queryOptions);

        IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions);

        IEnumerable<VeiculoRastreamentoGeral> CarregarVeiculoRastreamentoGeral(ODataQueryOptions queryOptions);

        IEnumerable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions);

        MotoristaTabVert CarregarMotoristaPorCracha(int codigoEmpresa, string cracha);

        IEnumerable<Linha> CarregarLinhas(int codigoEmpresa);

        IEnumerable<MotoristaTabVert> CarregarMotoristaTabelaVertical(int codigoEmpresa);

        IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal();

        /// <summary>
        /// The odometer comes back as a string, so callers parse it if they need a number.
        /// </summary>
        string BuscarHodometroVeiculo(int codigoVeiculo);

        IEnumerable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions);
        IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions);
        /// <summary>
        /// Single-type lookup by code, next to the OData listing above it.
        /// </summary>
        TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo);

        IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade);

        ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa);
        IEnumerable<Forma> ConsultarFormasComCoordenadas(ODataQueryOptions queryOptions);

        IEnumerable<Referencia> ConsultaReferencia(ODataQueryOptions queryOptions);

        IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem);

        DetalhesPassagem CarregarDetalhesPassagem(int codigoVeiculo, System.DateTime dataInicio, System.DateTime dataFim);

        PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario);

        /// <summary>
        /// Like the session deletion, the codes arrive as one string rather than a list.
        /// </summary>
        IEnumerable<LinhaDE> CarregarLinhaVeiculo(string codigos);

        IEnumerable<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos);
    }
}
