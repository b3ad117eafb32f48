/*
 * Read-side contract for vehicles, covering lines in operation, tracking snapshots, telemetry
 * alarms, pending alarms, position history, passages, shapes, references and driver sessions. Five
 * members return void and act on state instead of returning data: two for the tracking alarm
 * cache, one line update, one alarm-refresh flag, and one grid item update. The using aliases fix
 * which namespace each short type name in these signatures refers to.
 */
using Contexto.Comum.Entidades;
using Contexto.Veiculos.Entidades;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using EstatisticosAvlsSessoes = Contexto.Comum.Entidades.EstatisticosAvlsSessoes;
using HistoricoDE = Dominio.Veiculos.ObjetoValor.HistoricoDE;
using LinhaDE = Dominio.Veiculos.ObjetoValor.LinhaDE;
using ListaJustificativas = Dominio.Veiculos.ObjetoValor.ListaJustificativas;
using Operacoes = Contexto.Comum.Entidades.Operacoes;
using Referencia = Contexto.Veiculos.Entidades.Referencia;
using Veiculo = Contexto.Veiculos.Entidades.Veiculo;

namespace Dominio.Veiculos.Contratos.Aplicacao
{
    public interface IVeiculosConsultaServico : IDisposable
    {
        IEnumerable<LinhaTabelaAtualInfo> CarregarLinhasOperacoesTempoRealSinoticoVeiculos();

        PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario);

        /// <summary>
        /// Takes Veiculo entities, not integer codes, despite the parameter name.
        /// </summary>
        IEnumerable<VeiculoRastreamentoGeral> CarregarVeiculosRastreamentoGeral(List<Veiculo> codigoVeiculos);

        /// <summary>
        /// One overload takes no arguments; the other, further down, restricts the filters to a
        /// list of operation codes.
        /// </summary>
        FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos();

        VeiculoRastreamentoGeral CarregarVeiculoRastreamentoGeralPorCodigo(int codigoVeiculo);

        void LimparCacheVeiculoAlarmeRastreamentoGeral();

        void CarregarCacheVeiculoAlarmeRastreamentoGeral(List<VeiculoRastreamentoGeral> veiculos, FiltrosDisponiveisVE filtrosDisponiveis);

        /// <summary>
        /// first and skip page the results. The date, timezone and maiorQue arguments are nullable,
        /// so each can be left out.
        /// </summary>
        IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(
            int codigoVeiculo, List<int> codigosOperacoes, List<int> alarmesSelecionados, List<string> status,
            DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, int nivelAcesso);

        TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigo);

        /// <summary>
        /// Keyed by string; as a ConcurrentDictionary it allows concurrent reads and updates.
        /// </summary>
        ConcurrentDictionary<string, LinhaTabelaAtualInfo> CarregarLinhasDisponiveisEmOperacao();

        void AtualizarLinhaPorVeiculo(LinhaTabelaAtualInfo linhaAtual);

        IEnumerable<Linha> CarregarLinhas(int codigoEmpresa);

        /// <summary>
        /// Two ways to get the grid rows: this Carregar method and
        /// RecarregarVeiculosPeriodicosGrid. A separate method loads one vehicle's row by code.
        /// </summary>
        IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid();

        VeiculoItemGrid CarregarVeiculoPeriodicoGrid(int codigoVeiculo);

        void SetarAtualizacaoAlarmes();

        FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos(List<int> operacoes);

        IEnumerable<VeiculoItemGrid> RecarregarVeiculosPeriodicosGrid();

        IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes();

        int CarregarQuantidadeAlarmesPendentesPorVeiculo(int codigoVeiculo, List<int> operacoes);

        IEnumerable<AlarmeEventoSom> CarregarSonsAlarmes();

        AlarmesPendentes CarregarAtualizacaoAlarme(int codigoEmpresa);

        IEnumerable<Linha> CarregarLinhasPorCodigo(List<int> list);

        bool ExisteConvocacaoParaAlarme(int codigoAlarme);

        VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme);

        List<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos);

        ListaJustificativas CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, int codigoEmpresa);

        VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme);

        List<Operacoes> CarregarOperacoes();

        /// <summary>
        /// Fetches a fixed number of the latest points, while CarregarHistoricoPorData takes a date
        /// range with an optional timezone for each end.
        /// </summary>
        IEnumerable<HistoricoPonto> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade);

        List<HistoricoPonto> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim, int? timezoneInicial, int? timezoneFinal);

        List<ItemSelecionavel> CarregarLinhasVeiculos(int codigoEmpresa);

        void AtualizarCacheVeiculoItemGrid(VeiculoItemGrid veiculo);
        
        IEnumerable<Forma> CarregarFormas(string valor, int codigoEmpresa);

        IEnumerable<Referencia> ConsultaReferencia(string valor, int codigoEmpresa);

        IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem);

        DetalhesPassagem CarregarDetalhesPassagem(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);

        string BuscarHodometroVeiculo(int codigoVeiculo);

        /// <summary>
        /// Vehicle codes arrive as a single string rather than a list.
        /// </summary>
        IEnumerable<LinhaDE> CarregarLinhaVeiculo(string codigos);

        List<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal();

        IEnumerable<SessaoLogadaMotorista> CarregarTodasSessoesLogadasMotorista();

        IEnumerable<LinhaDE> CarregarLinhasBrabelix();

        /// <summary>
        /// Search direction comes from CondicaoBuscaHistorico. quantidade caps the number of
        /// points, and usarGMT selects how times are read.
        /// </summary>
        IEnumerable<HistoricoDE> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, Enumeradores.CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intevaloHorasPontosHistorico, bool usarGMT);
    }
}
