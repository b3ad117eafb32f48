/*
 * Exposes the vehicle query service over ASP.NET Web API. Most actions take their arguments from
 * the query string or the request body and pass them straight to the injected
 * IVeiculosConsultaServicoDados, returning the result as-is or wrapped with AsQueryable so that
 * [EnableQuery] can apply OData options. A few actions do their own work first: they split
 * semicolon-separated code lists, swap driver badges for names, or build the vehicle grid by
 * merging the latest periodic records, vehicle operations and logged-in driver sessions onto each
 * row. The static constructor registers the AutoMapper map that this merge uses, and the runtime
 * runs it before the first instance is created.
 */
using System;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Helpers;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;
using AutoMapper;
using LinhaDE = Dominio.Veiculos.ObjetoValor.LinhaDE;
using ListaJustificativas = Dominio.Veiculos.ObjetoValor.ListaJustificativas;

namespace Area.Veiculos.Controllers.Api
{
    // ReSharper disable InconsistentNaming
    public class ConsultaController : ApiController
    {
        /// <summary>
        /// Data service given by the constructor; every action reads through it, and the controller
        /// keeps no other state between calls.
        /// </summary>
        private IVeiculosConsultaServicoDados _servicoDados;

        static ConsultaController()
        {
            // Mapper.CreateMap is the static AutoMapper configuration and is run once, when the
            // controller type is first used. The grid mapping below relies on
            // it, copying VeiculoPeriodico fields onto an existing VeiculoItemGrid.
            Mapper.CreateMap<VeiculoPeriodico, VeiculoItemGrid>();
        }

        /// <summary>
        /// The service comes from whatever dependency resolver Web API is configured with, since
        /// the class has no parameterless constructor.
        /// </summary>
        public ConsultaController(IVeiculosConsultaServicoDados servicoDados)
        {
            _servicoDados = servicoDados;
        }

        [HttpPost]
        [ActionName("ApagarSessoesMotoristasEventos")]
        public object ApagarSessoesMotoristasEventos(Dictionary<string, string> dic)
        {
            // The body must be a JSON object with a "codigos" key; without it the indexer throws
            // KeyNotFoundException. The value is passed on unparsed, so its format is whatever the
            // service expects.
            _servicoDados.ApagarSessoesMotoristasEventos(dic["codigos"]);
            // The action sends no data of its own back; callers only learn whether the request
            // succeeded or failed.
            return null;
        }


        [HttpGet]
        [ActionName("CarregarPermissoesControlePassagemTipoUsuario")]
        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            return _servicoDados.CarregarPermissoesControlePassagemTipoUsuario(codigoTipoUsuario);
        }




        [HttpGet]
        [ActionName("CarregarTodasSessoesLogadasMotorista")]
        [EnableQuery]
        public IEnumerable<Contexto.Veiculos.Entidades.SessaoLogadaMotorista> CarregarTodasSessoesLogadasMotorista()
        {
            // Besides serving HTTP requests, this method is called directly by the grid builder
            // below, and that direct call gets the full list because OData filtering applies only
            // in the request pipeline.
            return _servicoDados.CarregarTodasSessoesLogadasMotorista();
        }

        [HttpGet]
        [ActionName("CarregarEstatisticosSessoesMotoristasEventos")]
        [EnableQuery]
        public IEnumerable<MotoristaEvento> CarregarEstatisticosSessoesMotoristasEventos()
        {
            return _servicoDados.CarregarEstatisticosSessoesMotoristasEventos();
        }

        [HttpGet]
        [ActionName("CarregarRastreamentosHistoricos")]
        [EnableQuery]
        public IQueryable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions)
        {
            // The query options go to the service, and because the action has [EnableQuery], Web
            // API OData also applies the request's query options to the IQueryable returned here.
            var historicos = _servicoDados.CarregarRastreamentosHistoricosOData(queryOptions);
            return historicos.AsQueryable();
        }

        /// <summary>
        /// Shares its action name with the OData overload above. Web API picks this one when the
        /// query string supplies codigoVeiculo, the only parameter here that is not nullable. Dates
        /// and timezone offsets may be left out and are passed on as null.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarRastreamentosHistoricos")]
        public IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(int codigoVeiculo, DateTime? dataInicio, DateTime? dataFim, int? timezoneInicial, int? timezoneFinal)
        {
            return _servicoDados.CarregarRastreamentosHistoricos(codigoVeiculo, dataInicio, dataFim, timezoneInicial, timezoneFinal);
        }

        [HttpGet]
        [ActionName("CarregarVeiculoRastreamentoGeral")]
        [EnableQuery]
        public IQueryable<VeiculoRastreamentoGeral> CarregarVeiculoRastreamentoGeral(ODataQueryOptions queryOptions)
        {
            var geral = _servicoDados.CarregarVeiculoRastreamentoGeral(queryOptions);
            return geral.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarFiltrosUsuariosVeiculos")]
        [EnableQuery]
        public IQueryable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {

            var filtrosUsuariosVeiculos = _servicoDados.CarregarFiltrosUsuariosVeiculos(queryOptions);
            return filtrosUsuariosVeiculos.AsQueryable();
        }

        /// <summary>
        /// The alarms list binds from repeated query-string values, for example
        /// alarmes=A&amp;alarmes=B. The service filters by vehicle, an end date and a number of
        /// days back from it.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesTelemetriaPorParametro")]
        [EnableQuery]
        public IQueryable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPorParametro(int codigoVeiculo, DateTime dtAte, int diasAnteriores, [FromUri]List<string> alarmes)
        {
            var itens = _servicoDados.CarregarVeiculosAlarmesTelemetriaPorParametro(codigoVeiculo, dtAte, diasAnteriores, alarmes);
            return itens.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarAlarmesDeTelemetria")]
        public IEnumerable<AlarmeTelemetria> CarregarAlarmesDeTelemetria(int codigoVeiculo, string statusSelecionado)
        {
            // Splitting "A;;B;" gives "A", "", "B", "". The next line drops the blank entries,
            // leaving ["A","B"]. A null statusSelecionado throws here before the service is
            // called.
            string[] tipos = statusSelecionado.Split(';');
            var alarmesSelecionados = tipos.Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
            return _servicoDados.CarregarAlarmesTelemetriaPorVeiculo(codigoVeiculo, alarmesSelecionados);
        }

        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme")]
        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            return _servicoDados.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
        }

        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesTelemetriaPaginado")]
        public IQueryable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaPaginado(int codigoVeiculo,
            [FromUri]List<int> codigosOperacoes, [FromUri]List<int> alarmesSelecionados, [FromUri]List<string> status, DateTime? dataHora,
            int? timezoneSelecionado, bool? maiorQue, int first, int skip, int nivelAcesso)
        {
            // first and skip are passed on for paging, so the service returns a single page.
            // AsQueryable only wraps that result and does not defer the query.
            var itens = _servicoDados.CarregarVeiculosAlarmesTelemetriaPaginado(codigoVeiculo, codigosOperacoes, alarmesSelecionados, status, dataHora, timezoneSelecionado, maiorQue, first, skip, nivelAcesso).AsQueryable();
            // Replaces each row's driver badge with the driver's name, one service lookup per
            // non-blank badge. When no driver matches, the row keeps the badge value, so the
            // Motorista field can hold either a badge or a name.
            foreach (var item in itens)
            {
                if (!string.IsNullOrWhiteSpace(item.Motorista))
                {
                    var motorista = _servicoDados.CarregarMotoristaPorCracha(item.CodigoEmpresa, item.Motorista);
                    if (motorista != null)
                        item.Motorista = motorista.Nome;
                }
            }
            // The returned rows are the objects changed in the loop, so the name substitution is
            // seen only if AsQueryable wrapped an in-memory collection rather than a query that
            // runs again.
            return itens;
        }

        [HttpGet]
        [ActionName("CarregarLinhas")]
        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            return _servicoDados.CarregarLinhas(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarOperacoes")]
        [EnableQuery]
        public IQueryable<Operacoes> CarregarOperacoes(ODataQueryOptions queryOptions)
        {
            var operacoes = _servicoDados.CarregarOperacoes(queryOptions);
            return operacoes.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarVeiculosAlarmesResumos")]
        public IEnumerable<VeiculoAlarmeResumo> CarregarVeiculosAlarmesResumos(string codigosOperacoesSelecionadas)
        {
            // For example, "3;7;" becomes [3, 7]. An entry that is not an integer makes
            // Convert.ToInt32 throw FormatException, and the service is not called.
            var operacoes = codigosOperacoesSelecionadas.Split(';').Where(v => !string.IsNullOrWhiteSpace(v)).Select(v => Convert.ToInt32(v)).ToList();
            return _servicoDados.CarregarAlarmesPendentesVeiculos(operacoes);
        }

        [HttpGet]
        [ActionName("CarregarAlarmesTelemetria")]
        [EnableQuery]
        public IQueryable<AlarmeEvento> CarregarAlarmesTelemetria()
        {
            var itens = _servicoDados.CarregarAlarmesTelemetria();
            return itens.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarAtualizacaoAlarme")]
        public AlarmesPendentes CarregarAtualizacaoAlarme(int codigoEmpresa)
        {
            return _servicoDados.CarregarAtualizacaoAlarme(codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarLinhasPorCodigos")]
        [EnableQuery]
        public IQueryable<Linha> CarregarLinhasPorCodigos([FromUri] List<int> codigos)
        {
            var linhas = _servicoDados.CarregarLinhasPorCodigos(codigos);
            return linhas.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarVinculosConvocacoesAlarmes")]
        [EnableQuery]
        public IQueryable<VinculoConvocacaoAlarme> CarregarVinculosConvocacoesAlarmes(ODataQueryOptions queryOptions)
        {
            var vinculosConvocacoesAlarmes = _servicoDados.CarregarVinculosConvocacoesAlarmes(queryOptions);
            return vinculosConvocacoesAlarmes.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarAlarmePlotagem")]
        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            return _servicoDados.CarregarAlarmePlotagem(codigoAlarme);
        }

        /// <summary>
        /// The integer is cast to CondicaoBuscaHistorico without a range check, so any value
        /// reaches the service, including one that matches no named member.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarHistoricoAdicional")]
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, int condicaoBuscaHistorico, int quantidade, int intevaloHorasPontosHistorico, bool usarGMT) => _servicoDados.CarregarHistoricoAdicional(codigoVeiculo, dataBusca, (Dominio.Veiculos.Enumeradores.CondicaoBuscaHistorico)condicaoBuscaHistorico, quantidade, intevaloHorasPontosHistorico, usarGMT);

        [HttpGet]
        [ActionName("CarregarJustificativas")]
        [EnableQuery]
        public IQueryable<Justificativas> CarregarJustificativas(ODataQueryOptions queryOptions)
        {
            var veiculosJustificativas = _servicoDados.CarregarJustificativasOData(queryOptions);
            return veiculosJustificativas.AsQueryable();
        }

        /// <summary>
        /// A second action named CarregarJustificativas. Web API selects it when regraOrigem and
        /// codigoEmpresa are present in the query string; otherwise the OData overload above
        /// handles the request.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarJustificativas")]
        public ListaJustificativas CarregarJustificativas(string regraOrigem, int codigoEmpresa)
        {
            return _servicoDados.CarregarJustificativas(regraOrigem, codigoEmpresa);
        }

        [HttpGet]
        [ActionName("CarregarVeiculosAlarmes")]
        [EnableQuery]
        public IQueryable<VeiculoAlarme> CarregarVeiculosAlarmes(ODataQueryOptions queryOptions)
        {
            var VeiculosAlarmes = _servicoDados.CarregarVeiculosAlarmes(queryOptions);
            return VeiculosAlarmes.AsQueryable();
        }

        /// <summary>
        /// Builds the vehicle grid in memory. Each vehicle row gets its position from the latest
        /// periodic record, its operation code and description, and a "badge - name" driver label.
        /// Any exception is logged and the action returns null rather than an error response.
        /// </summary>
        [HttpGet]
        [ActionName("CarregarVeiculosGridSinVeiculosComPeriodico")]
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosGridSinVeiculosComPeriodico()
        {
            try
            {
                // Local lock object shared by the per-vehicle callback, so only one row is merged
                // at a time.
                object _obj = new object();

                var periodicos = _servicoDados.CarregarUltimosPeriodicos();

                var veiculos = _servicoDados.CarregarVeiculosParaGrid();

                var operacoes = _servicoDados.CarregarOperacoesVeiculos();

                // The method is called directly, so it returns every logged-in session with no
                // OData filter.
                var motoristas = CarregarTodasSessoesLogadasMotorista();

                veiculos.ToList().ForEach(v =>
                {
                    lock (_obj)
                    {
                        // The record is matched by device code first. When one is found,
                        // Mapper.Map copies its fields onto the existing row; the map comes from
                        // the static constructor.
                        var periodico = periodicos.FirstOrDefault(vp => vp.CodigoVeiculoDispositivo == v.CodigoVeiculoDispositivo);
                        if (periodico != null)
                            v = Mapper.Map<VeiculoPeriodico, VeiculoItemGrid>(periodico, v);
                        else
                        {
                            // Fallback when no record has the row's device: take the newest
                            // DataHora among records for the same vehicle code.
                            v.DataHora = periodicos.Where(x => x.CodigoVeiculo == v.CodigoVeiculo).Max(x => x.DataHora);
                            if (v.DataHora != null)
                            {
                                // This looks the record up again by vehicle code and timestamp.
                                var p = periodicos.FirstOrDefault(y => y.CodigoVeiculo == v.CodigoVeiculo && y.DataHora == v.DataHora);
                                // p can be null, for example when two records compare unequal on a
                                // null date, so coordinates fall back to null instead of throwing.
                                v.Latitude = p?.Latitude;
                                v.Longitude = p?.Longitude;
                            }
                        }

                        // operacoes and the static HelperOperacoes.Operacoes list are both
                        // null-checked. When either is missing or has no match, the code and
                        // description keep their current values.
                        var operacao = operacoes?.FirstOrDefault(o => o.CodigoVeiculo == v.CodigoVeiculo);
                        if (operacao != null)
                        {
                            v.CodigoOperacao = operacao.CodigoOperacao;
                            var tOperacao = Dominio.Veiculos.Helpers.HelperOperacoes.Operacoes?.FirstOrDefault(o => o.Codigo == operacao.CodigoOperacao);
                            if (tOperacao != null)
                                v.DescricaoOperacao = tOperacao.Descricao;
                        }

                        // Every row gets a fresh, empty LinhaTabelaAtualInfo, replacing whatever
                        // the service or the mapper set on it.
                        v.InfoOperacao = new LinhaTabelaAtualInfo();

                        var motochip = motoristas.FirstOrDefault(x => x.CodigoVeiculo == v.CodigoVeiculo);
                        if (motochip != null)
                        {
                            // A session with a driver code but no name means the badge is not
                            // registered. For example, Matricula "123" with code "X" and no name
                            // gives "123 - NÃO CADASTRADO".
                            var nomeMotorista = string.IsNullOrEmpty(motochip.NomeMotorista) && !string.IsNullOrEmpty(motochip.CodigoMotorista)
                                ? "NÃO CADASTRADO"
                                : motochip.NomeMotorista;
                            // When both the name and the code are empty, nomeMotorista is empty
                            // and the label becomes an empty string rather than "123 - ".
                            v.Motorista = string.IsNullOrEmpty(nomeMotorista) ? string.Empty : $"{motochip.Matricula} - {nomeMotorista}";
                        }
                        else
                            v.Motorista = string.Empty;
                    }
                });

                return veiculos;
            }
            catch (Exception ex)
            {
                // Logger comes from InfraEstrutura; only logging happens here, so the caller gets
                // a null body instead of an error status.
                Logger.Error(ex);
            }
            return null;
        }

        [HttpGet]
        [ActionName("CarregarVeiculoGridSinVeiculosComPeriodico")]
        public VeiculoItemGrid CarregarVeiculoGridSinVeiculosComPeriodico(int codigoVeiculo)
        {
            // The single-vehicle variant leaves all merging to the service and applies none of the
            // grid enrichment above.
            return _servicoDados.CarregarVeiculoComPeriodicos(codigoVeiculo);
        }

        [HttpGet]
        [ActionName("CarregarAlarmesPendentesVeiculos")]
        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesPendentesVeiculos()
        {
            return _servicoDados.CarregarAlarmesPendentesVeiculos();
        }

        [HttpGet]
        [ActionName("CarregarVeiculosOperacoesAlarmesPendentes")]
        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            return _servicoDados.CarregarVeiculosOperacoesAlarmesPendentes();
        }

        [HttpGet]
        [ActionName("RecalcularTotalAlarmesPendentesReprocessamento")]
        public IEnumerable<OperacaoVeiculoAlarmePendentes> RecalcularTotalAlarmesPendentesReprocessamento([FromUri]List<int> veiculos)
        {
            // The vehicle codes bind from repeated query-string values, for example
            // veiculos=1&veiculos=2. The service recalculates the pending-alarm totals for those
            // vehicles.
            return _servicoDados.RecalcularTotalAlarmesPendentesReprocessamento(veiculos);
        }

        [HttpGet]
        [ActionName("CarregarTiposVeiculos")]
        [EnableQuery]
        public IQueryable<Contexto.Veiculos.Entidades.TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {

            var tiposVeiculos = _servicoDados.CarregarTiposVeiculos(queryOptions);
            return tiposVeiculos.AsQueryable();
        }

        [HttpGet]
        [ActionName("CarregarTiposVeiculosPorCodigo")]
        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            return _servicoDados.CarregarTiposVeiculosPorCodigo(codigoTipoVeiculo);
        }

        [HttpGet]
        [ActionName("CarregarSonsAlarmes")]
        public IEnumerable<AlarmeEventoSom> CarregarSonsAlarmes()
        {
            return _servicoDados.CarregarSonsAlarmes();
        }

        [HttpGet]
        [ActionName("CarregarUltimosHistoricosPorQuantidade")]
        public IEnumerable<RastreamentoHistorico> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            return _servicoDados.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
        }

        [HttpGet]
        [ActionName("ConsultarFormasComCoordenadas")]
        [EnableQuery]
        public IQueryable<Forma> ConsultarFormasComCoordenadas(ODataQueryOptions queryOptions)
        {
            var formas = _servicoDados.ConsultarFormasComCoordenadas(queryOptions);
            return formas.AsQueryable();
        }

        [HttpGet]
        [ActionName("ConsultaReferencia")]
        [EnableQuery]
        public IQueryable<Referencia> ConsultaReferencia(ODataQueryOptions queryOptions)
        {
            var referencia = _servicoDados.ConsultaReferencia(queryOptions);
            return referencia.AsQueryable();
        }

        /// <summary>
        /// A POST action: ConsultaPassagem is bound from the request body rather than the query
        /// string.
        /// </summary>
        [HttpPost]
        [ActionName("CarregarPassagens")]
        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            return _servicoDados.CarregarPassagens(consultaPassagem);
        }

        [HttpGet]
        [ActionName("CarregarDetalhesPassagem")]
        public DetalhesPassagem CarregarDetalhesPassagem(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servicoDados.CarregarDetalhesPassagem(codigoVeiculo, dataInicio, dataFim);
        }

        [HttpGet]
        [ActionName("CarregarLinhaVeiculo")]
        public IEnumerable<LinhaDE> CarregarLinhaVeiculo(string codigos)
        {
            // The codes string is passed on unparsed, unlike the semicolon lists split in this
            // controller.
            return _servicoDados.CarregarLinhaVeiculo(codigos);
        }

        [HttpGet]
        [ActionName("CarregarMotoristasVeiculosTempoReal")]
        public IEnumerable<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal()
        {
            return _servicoDados.CarregarMotoristasVeiculosTempoReal();
        }

        [HttpGet]
        [ActionName("CarregarLinhasOperacoesTempoRealSinoticoVeiculos")]
        public IEnumerable<LinhaTabelaAtualInfo> CarregarLinhasOperacoesTempoRealSinoticoVeiculos()
        {
            return _servicoDados.CarregarLinhasOperacoesTempoRealSinoticoVeiculos();
        }


        /// <summary>
        /// The odometer reading comes back as a string from the service with no conversion here.
        /// </summary>
        [HttpGet]
        [ActionName("BuscarHodometroVeiculo")]
        public string BuscarHodometroVeiculo(int codigoVeiculo)
        {
            return _servicoDados.BuscarHodometroVeiculo(codigoVeiculo);
        }

        /// <summary>
        /// A POST action: the vehicle code list is read from the request body, so it arrives as a
        /// JSON array rather than query-string values.
        /// </summary>
        [HttpPost]
        [ActionName("CarregarManutencaoVeiculo")]
        public IEnumerable<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            return _servicoDados.CarregarManutencaoVeiculo(codigosVeiculos);
        }
    }
    // ReSharper restore InconsistentNaming
}
