/*
 * Declares the query side of the vehicle module: it returns vehicle grids, alarm summaries and
 * popups, point histories, sectors, references, sensors, maintenance and passage data. It also has
 * members that feed changes back in, such as periodic and status events, alarm summaries being
 * added or removed, and refresh flags. Filters arrive as operation code lists or strings, status
 * strings, date ranges and paging counts. Many lookups come as overload pairs that take either a
 * single item or a list.
 */
using Dominio.Comum.ObjetoValor;
using Dominio.VeiculosGenerico.ObjetoValor;
using Dominio.VeiculosGenerico.ObjetoValor.Tags;
using System;
using System.Collections.Generic;
using Dominio.VeiculosGenerico.Enumeradores;
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.ObjetoValor.Eventos;
using OperacaoVeiculoAlarmeResumo = Contexto.VeiculosGenerico.Entidades.OperacaoVeiculoAlarmeResumo;
using Setor = Contexto.VeiculosGenerico.Entidades.Setor;

namespace Dominio.VeiculosGenerico.Contratos.Aplicacao
{
    /// <summary>
    /// Because the interface inherits IDisposable, code that obtains this service has to call
    /// Dispose, for example through a using block.
    /// </summary>
    public interface IVeiculosGenericoConsultaServico : IDisposable
    {
        IEnumerable<VeiculoItemGrid> PopularMotorista(ICollection<VeiculoItemGrid> veiculos);
        FiltroUsuarioVeiculo CarregarFiltroUsuarioVeiculo(int codigoUsuario);
        IList<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> alarmesSelecionados);
        FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos();
        VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme);
        /// <summary>
        /// first and skip carry the paging. dataHora and maiorQue are nullable, so a caller can
        /// leave the time filter out. The contract does not say how an implementation treats null.
        /// </summary>
        IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaComFiltros(int codigoVeiculo, List<int> codigosOperacoes, List<string> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip);
        IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid();
        IEnumerable<VeiculoItemGrid> RecarregarVeiculosPeriodicosGrid();
        VeiculoItemGrid CarregarVeiculoPeriodicoGrid(int codigoVeiculo);
        void SetarAtualizacaoAlarmes();
        /// <summary>
        /// Operations arrive here as a single string, while most other members take them as
        /// List&lt;int&gt;.
        /// </summary>
        IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesResumoPorOperacoes(string operacoes);
        FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos(List<int> operacoes);
        /// <summary>
        /// This overload lets the caller choose caching through usarCache. The contract does not
        /// say which mode the parameterless overload uses.
        /// </summary>
        IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid(bool usarCache);
        IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes();
        void SetarAtualizacaoOperacoesVeiculosAlarmesPendentes();
        VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme);
        VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme);
        void RecarregarVeiculosAlarmesResumo();
        ListaJustificativas CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, int codigoEmpresa);
        /// <summary>
        /// condicaoBuscaHistorico takes the CondicaoBuscaHistorico enum, where Distintos and
        /// Completo share the value 3, so an implementation cannot tell them apart.
        /// </summary>
        IEnumerable<HistoricoPonto> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade);
        TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigo);
        /// <summary>
        /// These take one TPontoPeriodico or TStatusVeiculo at a time, while IDBClientListener
        /// receives the same types in lists.
        /// </summary>
        void AtualizarVeiculoOrigemEventoPeriodico(TPontoPeriodico item);
        void AtualizarVeiculoOrigemEventoStatus(TStatusVeiculo item);
        /// <summary>
        /// VeiculoAlarme is the same type returned by the data contract's TratarAlarmeVeiculo and
        /// EditarAlarmeVeiculo and passed to IDBClientListener.AoTratarAlarme.
        /// </summary>
        void AtualizarAlarmeVeiculo(IList<VeiculoAlarme> alarmes);
        IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo();
        /// <summary>
        /// codigoOperacao defaults to null here and in the two overloads below. C# compiles that
        /// default into each call site.
        /// </summary>
        PopUpVeiculo CarregarVeiculosAlarmesResumoCodigoVeiculoAlarmeEvento(int codigoVeiculo, int codigoAlarmeEvento, List<int> codigoOperacao = null);
        IEnumerable<PopUpVeiculo> CarregarVeiculosAlarmesResumoCodigoVeiculo(List<int> codigosVeiculo, List<int> codigoOperacao = null);
        IEnumerable<PopUpVeiculo> CarregarVeiculosAlarmesResumoCodigoVeiculo(int codigoVeiculo, List<int> codigoOperacao = null);
        /// <summary>
        /// Add and remove each have a list overload and a single-item overload. The single-item add
        /// parameter is named novosAlarme.
        /// </summary>
        void AdicionarVeiculoAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> novosAlarmes);
        void AdicionarVeiculoAlarmeResumo(OperacaoVeiculoAlarmeResumo novosAlarme);
        void RemoverVeiculosAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> alarmesResumo);
        void RemoverVeiculosAlarmeResumo(OperacaoVeiculoAlarmeResumo alarmesResumo);
        void AtualizarDataUltimoAlarmeVeiculo(int codigoVeiculo, DateTime dataAlarme);
        IEnumerable<UltimaDataAlarmeVeiculo> CarregarUltimasDatasAlarmesVeiculos(List<int> codigosAlarmes);

        int CarregarQuantidadeAlarmesPendentesPorVeiculo(int codigoVeiculo, List<int> operacoes);
        IEnumerable<HistoricoPonto> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade);
        List<HistoricoPonto> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);
        /// <summary>
        /// This overload adds extraTempo and referencia on top of the date range that the shorter
        /// overload takes.
        /// </summary>
        List<HistoricoPonto> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim, TimeSpan extraTempo, DateTime referencia);

        /// <summary>
        /// resumo is optional and defaults to null. The method returns void, so any result must be
        /// written into the passed objects or into the implementation's own state.
        /// </summary>
        void CarregarDescricaoAlarmeEvento(IEnumerable<OperacaoVeiculoAlarmeResumo> resumo = null);

        Referencias CarregarReferenciasPorCodigoOperacao(int codigoOperacao);

        TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, TipoReferencia tipoReferencia);

        void SetarAtualizacaoStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal);

        Sensores CarregarSensoresPorEmpresa(int codigoEmpresa);
        List<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos);

        IEnumerable<Setor> CarregarSetores(string valor, int codigoUsuario);

        IEnumerable<Setor> CarregarSetoresUsuario(int codigoUsuario);

        string CarregarSetorVeiculo(int veiculoid);

        IEnumerable<SetorArea> CarregarAreasSetor(int codigoSetor);

        IEnumerable<MacroSetorCoordenada> CarregarCoordenadasMacroSetor(int codigoMacroSetor);

        IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa);

        IEnumerable<ReferenciaForma> ConsultaReferencias(string valor, int codigoEmpresa);

        /// <summary>
        /// There are two CarregarPassagens overloads. This one takes a date range, a user, a
        /// lat/lng point and raio. The one below takes a single ConsultaPassagem object.
        /// </summary>
        IEnumerable<Passagens> CarregarPassagens(DateTime dataInicio, DateTime dataFim, int codigoUsuario, double lat, double lng, double raio);

        DetalhesPassagem CarregarDetalhesPassagens(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);

        IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem);

        PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario);

        TipoVeiculo CarregarTipoVeiculosPorCodigoVeiculo(int codigoVeiculo);

        List<Setor> CarregarSetoresPorPonto(double latitude, double longitude, int codigoUsuario);
        IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim);
    }
}
