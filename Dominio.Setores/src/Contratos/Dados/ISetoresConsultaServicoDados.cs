/*
 * Declares the read-only data contract for sectors: sectors with their areas and coordinates,
 * per-user sector lists and grids, pacman occurrences, vehicles and tracking history, alarms and
 * their context, planned versus realized execution, contestations, justifications and trena data.
 * Most lookups are keyed by a sector, vehicle or user code plus a date or date range. Three
 * methods accept ODataQueryOptions, which carry the query options of an OData request. Because the
 * contract extends IDisposable, whoever creates an instance owns it and must dispose it.
 */
using System;
using System.Collections.Generic;
using Contexto.Setores.Entidades;
using System.Web.Http.OData.Query;
using Dominio.Setores.ObjetoValor;

namespace Dominio.Setores.Contratos.Dados
{
    /// <summary>
    /// Every implementation must provide Dispose alongside the queries, so consumers should wrap an
    /// instance in a using block or release it explicitly.
    /// </summary>
    public interface ISetoresConsultaServicoDados : IDisposable
    {
        /// <summary>
        /// forceCache is optional and defaults to false, so callers that omit it pass false; only
        /// callers that pass true change the flag.
        /// </summary>
        IEnumerable<Setor> CarregarSetoresAreasECoordenadas(bool forceCache = false);

        IEnumerable<int> CarregarCodigosSetoresPorUsuario(int codigoUsuario);

        IEnumerable<Setor> CarregarSetoresAreasECoordenadasPorUsuario(int codigoUsuario);

        IEnumerable<GridSetores> CarregarGridSetoresUsuario(int codigoUsuario, DateTime data);

        IEnumerable<Dominio.Setores.ObjetoValor.Pacman> CarregarPacmans(int codigoSetor);

        PeriodoVisita CarregarPeriodoVisita(int codigoSetor);

        Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo);

        /// <summary>
        /// Overload for a single alarm instant; the three-argument overload further down takes an
        /// explicit start and end, and the compiler picks between them by argument count.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataHoraAlarme);

        QuebraSequenciaPacman CarregarContextoAlarmeQuebraSequenciaPacman(int codigoVeiculo, DateTime dataHoraAlarme, int codigoInconformidadePacman);

        /// <summary>
        /// The ODataQueryOptions parameter, from ASP.NET Web API OData, carries options parsed from
        /// the request such as filter, order and paging, so callers pass the request's options
        /// rather than building a query here.
        /// </summary>
        IEnumerable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions);

        Setor AtualizarCacheCoordenadasSetor(int codigoSetor);

        IEnumerable<Justificativas> CarregarJustificativas(ODataQueryOptions queryOptions);

        /// <summary>
        /// The sector code is nullable, so the signature admits a call with no specific sector;
        /// CarregarPlanejamentoVeiculos below returns the same DetalheSetor type but requires a
        /// sector code.
        /// </summary>
        DetalheSetor CarregarDetalhesPlanejamentoSetor(int? codigoSetor, DateTime data, int codigoEmpresa);

        Setor CarregarSetor(int codigoSetor);

        IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim);

        IEnumerable<Setor> CarregarSetorAreasECoordenadas(int codigoSetor);

        SetoresDescumpridosAlarmes CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data);

        IEnumerable<Setor> CarregarSetoresPorCodigoUsuario(int codigoUsuario);

        IEnumerable<Dominio.Setores.ObjetoValor.Pacman> CarregarPacmansCumprimento(int codigoSetor, DateTime dtCumprimento);

        IEnumerable<SetorCumprimento> CarregarSetoresCumprimento(int codigoSetor, DateTime dtCumprimento);

        IEnumerable<Dominio.Setores.ObjetoValor.Pacman> CarregarPacmansCumprimentoPorSetorCumprimento(int codigoSetorCumprimento);

        IEnumerable<SetorRealizado> CarregarSetorRealizado(int? codigoSetor, DateTime dtExecucao);

        /// <summary>
        /// Callers choosing this overload must supply both bounds of the interval instead of one
        /// alarm instant.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);

        IEnumerable<VeiculoViagemSetor> CarregarVeiculosViagem(int codigoSetor, int codigoEmpresa, int codigoUsuario, DateTime dataExecucao);

        /// <summary>
        /// Several sectors arrive as one string rather than a collection, and nothing here fixes
        /// its format, so callers must match whatever format the implementation expects.
        /// </summary>
        IEnumerable<PacmanQuery> CarregarPacmansSetores(string setores, DateTime data);

        /// <summary>
        /// The vehicle code and status lists narrow the alarms, and take with skip form the usual
        /// paging pair: take 20 with skip 40 requests the third page of 20.
        /// </summary>
        IEnumerable<AlarmeSetor> CarregarAlarmes(int codigoSetor, DateTime dataExecucao, List<int> codigoVeiculos, List<string> status, int take, int skip);

        IEnumerable<MotoristaTabelaRepositorio> CarregarMotoristaSetorRealizado(string controle, int? codigoVeiculo);

        IEnumerable<Setor> CarregarSetoresAfetadosPeloReprocessamento(ValidacaoVeiculosColetaReprocessamento validacaoVeiculosColetas);

        IEnumerable<HistoricoVeiculo> CarregarHistoricoPorSetor(int codigoSetor, DateTime data);

        IEnumerable<SetorRota> CarregarSetorPlanejado(int codigoSetor, DateTime data);

        IEnumerable<RotaCompletaSetor> CarregarRotaCompleta(int codigoSetor, DateTime data);

        IEnumerable<SetorRota> CarregarRotasPlanejadas(int codigoSetor, DateTime data);

        /// <summary>
        /// Returns a concrete List, so the contestations are already held in memory when the call
        /// returns.
        /// </summary>
        List<ContestacaoOV> CarregarContestacao(int codigoSetor, DateTime data);

        IEnumerable<GridSetoresContestacao> CarregarGridSetoresUsuarioContestacao(int codigoUsuario, DateTime data);

        DetalheSetor CarregarPlanejamentoVeiculos(int codigoSetor, DateTime dtCumprimento);

        IEnumerable<Dominio.Setores.ObjetoValor.Pacman> CarregaOcorrenciasPacmanPorAlarme(int codigoAlarme);

        IEnumerable<Dominio.Setores.ObjetoValor.Eventos.SetorEvento> CarregarSetoresPlanejado();

        IEnumerable<VeiculoAtualizado> CarregarVeiculosAtualizadosUltimaPosicaoStatus();

        VeiculoAtualizado CarregarVeiculoAtualizadoUltimaPosicaoStatus(int codigoVeiculo);

        IEnumerable<Dominio.Setores.ObjetoValor.Eventos.SetorEvento> CarregarSetoresPlanejadoPorCodigo(int codigoSetor, DateTime dataExecucao);

        string CarregarMotoristasSetor(int codigoVeiculo, string controle);

        IEnumerable<SetorUsuario> CarregarSetoresUsuarioCodigo(int codigoUsuario);

        IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions);

        TipoVeiculo CarregarTipoVeiculoPorVeiculo(int codigoVeiculo);

        /// <summary>
        /// Justifications overload keyed by origin rule, company and Vinculacoes value instead of
        /// OData options.
        /// </summary>
        IEnumerable<Justificativas> CarregarJustificativas(string regraOrigem, int codigoEmpresa, InfraEstrutura.Enumeradores.Vinculacoes vinc);

        IEnumerable<ApontamentosVeiculo> CarregarApontamentosSetor(int codigo);

        ApontamentosVeiculo CarregarUltimaAtividadeSetor(int codigoVeiculo, int codigoSetor, string sessao);

        StatusSetor CarregarUltimoApontamentoStatus(int codigoVeiculo, string sessao);

        StatusSetor CarregarUltimoApontamentoStatusSetorInexistente(int codigoVeiculo, string sessao);

        PacmansRealizado CarregarPacmansNaoCumpridos(int codigoSetorCumprimento, int codigoVeiculo);

        VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme);

        SetorPorcentagem CarregarPorcentagemSetor(int codigoSetor, DateTime dataColeta);

        EmpresaConfiguracao CarregarConfiguracaoEmpresa(int codigoEmpresa);

        IEnumerable<ContestacaoJustificativa> CarregarJustificativasSetor(int codigoSetor, DateTime dataColeta, int codigoEmpresa);

        IEnumerable<ContestacaoPendente> CarregarContestacoesPendentes(int codigoUsuario, List<int> listaOperacoes);

        IEnumerable<Dominio.Comum.ObjetoValor.JustificativaCache> CarregarJustificativa(int codigoEmpresa);

        List<SetorRealizadoMotorista> CarregarSetorRealizadoPlanejamento(int? codigoSetor, DateTime data);

        Referencias CarregarClientesEReferencias(List<int> listaOperacoes, bool prefeitura, int codigoEmpresa);

        Ocorrencia CarregarOcorrenciasPacman(int codigoSetor, DateTime data);

        TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, Enumeradores.TipoReferencia tipoReferencia);

        IEnumerable<TiposReferencias> CarregarTiposReferencias(List<int> listaOperacoesCodigos, int codigoEmpresa);

        IEnumerable<OcorrenciaNavegador> CarregarOcorrenciaNavegadorFoto(int codigoSetorCumprimento, int codigoVeiculo);

        IEnumerable<ViaObstruida> CarregarViaObstruida(string codigosSetoresRealizados);

        /// <summary>
        /// Input and output share the UltimoApontamento type: the caller passes the entries to look
        /// up and receives entries of the same shape.
        /// </summary>
        IEnumerable<UltimoApontamento> CarregarUltimosApontamentos(IEnumerable<UltimoApontamento> setores);

        IEnumerable<Setor> CarregarSetoresAreasECoordenadasPorCodigoSetor(int codigoSetor);

        IEnumerable<SetorPorcentagem> CarregarPorcentagemSetores(DateTime dataColeta);

        OperacoesStatusSetores CarregaInformacoesStatus(int codigo);

        IEnumerable<CumprimentoSetor> CarregarCumprimentosSetor(int codigoSetor, DateTime data);

        /// <summary>
        /// The end date is nullable here, whereas CarregarDadosTrena below requires both bounds.
        /// </summary>
        IEnumerable<HistoricoTrena> CarregarDadosGraficoTrena(int codigoSetorRealizado, int codigoVeiculo, DateTime dataInicio, DateTime? dataFim);

        IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);
    }
}
