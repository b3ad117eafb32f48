using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Extensoes;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Setores.Especificacao.Consultas;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Filtros;
using Dominio.Setores.ObjetoValor.Eventos;
using Dominio.Setores.Enumeradores;
using TipoPontoPeriodico = Dominio.Setores.ObjetoValor.Eventos.TipoPontoPeriodico;
using InfraEstrutura;
using Dominio.Comum.ObjetoValor;

namespace Dominio.Setores.Contratos.Aplicacao
{
    /// <summary>
    /// Query side of the sectors domain. Several members read or refresh cached sector, vehicle and
    /// justification data.
    /// </summary>
    public interface ISetoresConsultaServico : IDisposable
    {
        #region Setores Cache

        /// <summary>
        /// Carrega no cache o setor selecionado.
        /// </summary>
        /// <param name="codigoSetor"></param>
        /// <returns></returns>
        List<SetorEvento> CarregarSetorCodigoCache(int codigoSetor);
        
        /// <summary>
        /// Carrega os pacmans do setor, cumprimento e seu detalhamento, utilizando o novo formato de distância percorrida
        /// </summary>
        /// <param name="codigoSetor"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        IEnumerable<Pacman> CarregarPacmans(int codigoSetor, DateTime data);
        /// <summary>
        /// forceCache asks for the data to be reloaded instead of served from the cache.
        /// </summary>
        IEnumerable<Setor> CarregarSetoresAreasECoordenadas(bool forceCache);
        IEnumerable<int> CarregarCodigosSetoresPorUsuario(int codigoUsuario);
        Veiculo CarregarVeiculoPorCodigo(int codigoVeiculo);
        IEnumerable<SetorPorcentagem> CarregarSetoresAreasECoordenadasPorUsuario(int codigoUsuario);
        IEnumerable<GridSetores> CarregarGridSetores(int codigoUsuario, DateTime data, List<int> listaOperacoes);
        IEnumerable<HistoricoVeiculo> CarregarHistoricoPorData(int codigoSetor, DateTime data);
        IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim);
        IEnumerable<Setor> CarregarSetoresPorCodigoUsuario(int codigoUsuario);
        VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme);

        #endregion
        /// <summary>
        /// Overload keyed by a list of binding codes; another overload takes the company code and a
        /// Vinculacoes object.
        /// </summary>
        IEnumerable<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, List<int> listaVinculacaoJustificativa);
        DetalheSetor CarregarDetalhesPlanejamentoSetor(int? codigoSetor, DateTime data, int codigoEmpresa);
        /// <summary>
        /// take and skip page the alarms; codigosVeiculo and status are passed as strings, not
        /// lists.
        /// </summary>
        IEnumerable<AlarmeSetor> CarregarAlarmes(int codigoSetor, DateTime dataExecucao, string codigosVeiculo, string status, int take, int skip);
        IEnumerable<Historico> CarregarContextosAlarmesGenericos(int codigoVeiculo, DateTime dataHoraAlarme);
        IEnumerable<SetorRota> CarregarSetorPlanejado(int codigoSetor, DateTime data);
        SetoresDescumpridosAlarmes CarregarSetoresDescumpridosAlarmes(int codigoSetor, DateTime data);
        IEnumerable<SetorRota> CarregarRotasPlanejadas(int codigoSetor, DateTime data);
        IEnumerable<RotaCompletaSetor> CarregarRotaCompleta(int codigoSetor, DateTime data);
        List<ContestacaoOV> CarregarContestacao(int codigoSetor, DateTime data);
        IEnumerable<HistoricoColetaVeiculo> CarregarHistoricoVeiculosSetor(int codigoSetor, DateTime data);
        IEnumerable<GridSetoresContestacao> CarregarGridSetoresUsuarioContestacao(int codigoUsuario, DateTime data);
        IEnumerable<Justificativas> CarregarJustificativaTrechos(int codigoVinculacaoJustTrechos);
        DetalheSetor CarregarPlanejamentoVeiculos(int codigoSetor, DateTime data);
        
        /// <summary>
        /// Carrega os pacmans de destino de uma ocorrencia a partir do codigo do alarme
        /// </summary>
        /// <param name="codigoAlarme"></param>
        /// <returns></returns>
        IEnumerable<Pacman> CarregaOcorrenciasPacmanPorAlarme(int codigoAlarme);

        /// <summary>
        /// Carrega os setores que possuem planejamento
        /// </summary>
        /// <returns></returns>
        IEnumerable<SetorEvento> CarregarSetoresPlanejado();

        /// <summary>
        /// Alterar coordenadas e área no cache
        /// </summary>
        /// <param name="setores"></param>
        void AdicionarSetor(IList<TSetor> setores);

        /// <summary>
        /// Companion of AdicionarSetor and RemoverSetor; all three take batches of TSetor to keep
        /// the cache in step with changes.
        /// </summary>
        void AtualizarSetor(IList<TSetor> setores);

        /// <summary>
        /// Records the latest trip-meter reading per vehicle.
        /// </summary>
        void AtualizarUltimoValorTrena(TVeiculoUltimaTrena veiculosTrenas);

        void RemoverSetor(IList<TSetor> setores);

        /// <summary>
        /// Carrega o setor já com a logica de atualização do cache de acordo com o intervalo de planejamento
        /// </summary>
        /// <param name="setor"></param>
        /// <returns></returns>
        SetorEvento CarregarSetorVeiculoCache(TSetor setor);
        void AtualizarCacheCoordenadasSetor(int codigoSetor);
        /// <summary>
        /// Loads the vehicle trips of a sector for one execution date, limited by company and user.
        /// </summary>
        IEnumerable<VeiculoViagemSetor> CarregarVeiculosViagem(int codigoSetor, int codigoEmpresa, int codigoUsuario, DateTime dataExecucao);         
       /// <summary>
        /// Carrega os setores afetados pela mudança na distância percorrida do planejamento, a lógica é: 
        /// 1ª os setores em que a data do planejamento é a mesma informada no objeto e o veículo é o mesmo da viagem
        /// 2ª os setores em que a data do planejamento é maior que a data da viagem
        /// Ambos com o sentido de ida
         /// </summary>
         /// <param name="validacaoVeiculosColetas"></param>
         /// <returns></returns>
        IEnumerable<Setor> CarregarSetoresAfetadosPeloReprocessamento(ValidacaoVeiculosColetaReprocessamento validacaoVeiculosColetas);
        VeiculoAtualizado CarregarVeiculoAtualizadoUltimaPosicaoStatus(int codigoVeiculo);
        /// <summary>
        /// reciclar defaults to false; passing true asks for the status snapshot to be rebuilt.
        /// </summary>
        IEnumerable<VeiculoAtualizado> CarregarVeiculosAtualizadosUltimaPosicaoStatus(bool reciclar = false);
        /// <summary>
        /// Status and periodic-point events update the cached vehicle state;
        /// AlterarCumprimentoPacman does the same for a completion segment.
        /// </summary>
        void AtualizarVeiculoOrigemEventoStatus(TStatusVeiculo status);
        void AtualizarVeiculoOrigemEventoPeriodico(TPontoPeriodico periodico);
        void AlterarCumprimentoPacman(TSetorCumprimentoPacMan pacman);
        
        IEnumerable<GridSetores> CarregarSetoresUsuario(int codigoUsuario, int codigoEmpresa, List<int> listaOperacoes);
        Setor CarregarSetorPorCodigo(int codigoSetor);
        TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipo);
        /// <summary>
        /// Null means there is no percentage for that sector and date.
        /// </summary>
        double? CarregarPorcentagemPorSetor(int codigoSetor, DateTime dt);
        IEnumerable<ApontamentosVeiculo> CarregarApontamentosSetor(int codigo);
        TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, TipoReferencia tipoReferencia);
        SetorPorcentagem ConsultarPorcentagemSetor(int codigoSetor, DateTime dtExecucao);

        /// <summary>
        /// sessao narrows the lookup to one session of the vehicle.
        /// </summary>
        ApontamentosVeiculo CarregarUltimaAtividadeSetor(int codigoVeiculo, int codigoSetor, string sessao);
        StatusSetor CarregarUltimoApontamento(int codigoVeiculo, string sessao);
        StatusSetor CarregarUltimoApontamentoSetorInexistente(int codigoVeiculo, string sessao);
        
        /// <summary>
        /// Segments not covered by the vehicle within one sector completion.
        /// </summary>
        PacmansRealizado CarregarPacmansNaoCumpridos(int codigoSetorCumprimento, int codigoVeiculo);
        IEnumerable<Pacman> CarregarPacmansCumprimento(int codigoSetorCumprimento);
        /// <summary>
        /// Carrega os veículos desse alarme gerados pelo sistema de telemetria
        /// </summary>
        /// <param name="codigoAlarme"></param>
        /// <returns></returns>
        VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme);
        EmpresaConfiguracao CarregarConfiguracaoEmpresa(int codigoEmpresa);
        IEnumerable<Justificativas> CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, int codigoEmpresa, Vinculacoes listaVinculacoes);
        IEnumerable<JustificativaCache> CarregarJustificativa(int codigoEmpresa);
        IEnumerable<ContestacaoJustificativa> CarregarJustificativasSetor(int codigoSetor, DateTime dataColeta, int codigoEmpresa);
        IEnumerable<ContestacaoPendente> CarregarContestacoesPendentes(int codigoUsuario, string listaOperacoes);
        List<Setor> CarregarSetoresPorPonto(double latitude, double longitude, int codigoUsuario);
        Referencias CarregarClientesEReferencias(List<int> listaOperacoes, bool prefeitura, int codigoEmpresa);
        IEnumerable<TiposReferencias> CarregarTiposReferencias(List<int> listaOperacoes, int codigoEmpresa);
        IEnumerable<OcorrenciaNavegador> CarregarOcorrenciaNavegadorFoto(int codigoSetorCumprimento, int codigoVeiculo);
        /// <summary>
        /// codigos is a single string of codes, not a list.
        /// </summary>
        IEnumerable<ViaObstruida> CarregarViaObstruida(string codigos);
        IEnumerable<CumprimentoSetor> CarregarCumprimentosSetor(int codigoSetor, DateTime data);

        /// <summary>
        /// The end date may be null, leaving the range open; CarregarDadosTrena needs both ends.
        /// </summary>
        IEnumerable<HistoricoTrena> CarregarDadosGraficoTrena(int codigoSetorRealizado, int codigoVeiculo, DateTime dataInicio, DateTime? dataFim);
        IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);
    }
}
