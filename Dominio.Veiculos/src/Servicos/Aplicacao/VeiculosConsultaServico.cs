/*
 * Queries vehicle tracking, alarm, line, history and passage data. Each public method either
 * delegates to a companion cache object, calls a remote endpoint through the shared generic
 * client, or checks the cache first and falls back to the endpoint. Requests send their parameters
 * as a string dictionary: list values become indexed keys such as name[0] and name[1], and dates
 * are converted to UTC and formatted with the "u" pattern. The constructor builds the cache
 * wrapper around the same client and this instance, so the two share one client, and disposing the
 * service disposes both.
 */
using Aplicacao.Geral;
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.Veiculos.Entidades;
using Contexto.Veiculos.Filtros;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.Enumeradores;
using Dominio.Veiculos.Especificacao;
using Dominio.Veiculos.Extencoes;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using EstatisticosAvlsSessoes = Contexto.Comum.Entidades.EstatisticosAvlsSessoes;
using HistoricoDE = Dominio.Veiculos.ObjetoValor.HistoricoDE;
using LinhaDE = Dominio.Veiculos.ObjetoValor.LinhaDE;
using ListaJustificativas = Dominio.Veiculos.ObjetoValor.ListaJustificativas;
using Operacoes = Contexto.Comum.Entidades.Operacoes;
using Referencia = Contexto.Veiculos.Entidades.Referencia;
using AlarmeEvento = Contexto.Veiculos.Entidades.AlarmeEvento;
using FiltroUsuarioVeiculo = Contexto.Veiculos.Entidades.FiltroUsuarioVeiculo;

namespace Dominio.Veiculos.Servicos.Aplicacao
{
    /// <summary>
    /// Registered for the application layer's dependency resolution; holds no state of its own
    /// beyond the client and the cache wrapper, so every call reads either the cache or the remote
    /// service.
    /// </summary>
    [ActiveClassUnityAplicacao]
    public class VeiculosConsultaServico : IVeiculosConsultaServico, IDisposable
    {
        /// <summary>
        /// Used by this class for remote calls and also handed to the cache wrapper; Dispose
        /// releases it, so nothing else should keep using it afterwards.
        /// </summary>
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Built with the same client and with this instance, so the cache can reach both; its
        /// lifetime ends when this service is disposed.
        /// </summary>
        private readonly VeiculosConsultaServicoCache _servicoCache;

        public VeiculosConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            // The cache receives this reference before the mappings below are registered, so
            // anything it does from its constructor runs without them.
            _servicoCache = new VeiculosConsultaServicoCache(cache, _client, this);

            // Mapper.CreateMap configures AutoMapper's static mapper, so these maps are global to
            // the process and are registered again every time a service is constructed; the
            // self-map lets a filter be copied into a new instance.
            Mapper.CreateMap<FiltroUsuarioVeiculo, FiltroUsuarioVeiculo>();
            // The history methods below convert RastreamentoHistorico lists to HistoricoPonto and
            // HistoricoDE, the two target types registered here.
            Mapper.CreateMap<RastreamentoHistorico, HistoricoPonto>();
            Mapper.CreateMap<RastreamentoHistorico, HistoricoDE>();
        }

        #region Dispose

        /// <summary>
        /// Standard dispose pattern: releases managed members, then stops the finalizer from
        /// running Dispose again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the client and cache; from the finalizer those
            // objects may already have been finalized, so they are left alone.
            if (disposing)
            {
                _client.Dispose();
                _servicoCache.Dispose();
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, and then releases nothing because it passes
        /// false.
        /// </summary>
        ~VeiculosConsultaServico()
        {
            Dispose(false);
        }

        #endregion Dispose

        #region Consulta

        /// <summary>
        /// Cache first: if the cache has no snapshot (null or empty), the complete list is fetched
        /// from the endpoint instead and is not written back to the cache. Both branches apply the
        /// same inner join on CodigoVeiculo = Codigo, so only requested vehicles remain; for
        /// example, requested codes 5 and 7 against a list holding 5 and 6 return only vehicle 5.
        /// The join is lazy, so filtering happens when the caller enumerates, and a code repeated
        /// in codigoVeiculos yields its vehicle twice.
        /// </summary>
        public IEnumerable<VeiculoRastreamentoGeral> CarregarVeiculosRastreamentoGeral(List<Contexto.Veiculos.Entidades.Veiculo> codigoVeiculos)
        {
            var veiculos = _servicoCache.CarregarVeiculosRastreamentoGeral(codigoVeiculos);

            if (veiculos == null || !veiculos.Any())
            {
                veiculos = _client.GetListaObjeto<VeiculoRastreamentoGeral>("Veiculos/Consulta/CarregarVeiculoRastreamentoGeral");

                veiculos = veiculos.Join(codigoVeiculos, v => v.CodigoVeiculo, cv => cv.Codigo, (v, cv) => v);

                return veiculos;
            }
            else
            {
                veiculos = veiculos.Join(codigoVeiculos, v => v.CodigoVeiculo, cv => cv.Codigo, (v, cv) => v);

                return veiculos;
            }
        }

        /// <summary>
        /// On a cache miss the filters are built from the periodic grid, the telemetry alarms
        /// fetched remotely and the operations list, then stored so later calls are served from the
        /// cache.
        /// </summary>
        public FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos()
        {
            FiltrosDisponiveisVE filtrosDisponiveis = _servicoCache.CarregarFiltrosDisponiveisVeiculos();

            if (filtrosDisponiveis == null)
            {
                IEnumerable<VeiculoItemGrid> gridPeriodico = CarregarVeiculosPeriodicosGrid();

                IEnumerable<AlarmeEvento> alarmesTelemetria = _client.GetListaObjeto<AlarmeEvento>("Veiculos/Consulta/CarregarAlarmesTelemetria");

                filtrosDisponiveis = new FiltrosDisponiveisVE(gridPeriodico, alarmesTelemetria, CarregarOperacoes());

                // Passing null for the vehicle list stores only the filters in the cache.
                this._servicoCache.CarregarCacheVeiculoAlarmeRastreamentoGeral(null, filtrosDisponiveis);

                return filtrosDisponiveis;
            }
            else
                return filtrosDisponiveis;
        }

        public VeiculoRastreamentoGeral CarregarVeiculoRastreamentoGeralPorCodigo(int codigoVeiculo)
        {
            return _servicoCache.CarregarVeiculoRastreamentoGeralPorCodigo(codigoVeiculo);
        }

        public void LimparCacheVeiculoAlarmeRastreamentoGeral()
        {
            this._servicoCache.LimparCacheVeiculoAlarmeRastreamentoGeral();
        }

        public void CarregarCacheVeiculoAlarmeRastreamentoGeral(List<VeiculoRastreamentoGeral> veiculos, FiltrosDisponiveisVE filtrosDisponiveis)
        {
            this._servicoCache.CarregarCacheVeiculoAlarmeRastreamentoGeral(veiculos, filtrosDisponiveis);
        }

        /// <summary>
        /// Builds the query string for a paged alarm request and returns the endpoint's list
        /// unchanged.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(int codigoVeiculo, List<int> codigosOperacoes, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, int nivelAcesso)
        {
            var parametros = new Dictionary<string, string>() { { "codigoVeiculo", codigoVeiculo.ToString() }, { "nivelAcesso", nivelAcesso.ToString() } };

            // The shared index is captured by each ForEach lambda and reset to 0 before each list,
            // so every list's keys start at [0]; for example, operations 3 and 9 become
            // codigosOperacoes[0]=3 and codigosOperacoes[1]=9.
            int index = 0;
            if (codigosOperacoes != null && codigosOperacoes.Count > 0)
            {
                codigosOperacoes.ForEach(op =>
                {
                    parametros[String.Format("codigosOperacoes[{0}]", index)] = op.ToString();
                    index++;
                });
            }
            else
                parametros["codigosOperacoes"] = null;

            index = 0;
            if (alarmesSelecionados != null && alarmesSelecionados.Count > 0)
            {
                alarmesSelecionados.ForEach(a =>
                {
                    parametros[String.Format("alarmesSelecionados[{0}]", index)] = a.ToString();
                    index++;
                });
            }
            else
                parametros["alarmesSelecionados"] = null;

            index = 0;
            // Unlike the two lists above, status is not checked, so it must be a non-null list; an
            // empty one adds no keys.
            status.ForEach(s =>
            {
                parametros[String.Format("status[{0}]", index)] = s;
                index++;
            });

            // A missing date is sent as an empty string; a present one is converted to UTC and
            // formatted like "yyyy-MM-dd HH:mm:ssZ".
            parametros["dataHora"] = dataHora.HasValue ? String.Format("{0:u}", dataHora.Value.ToUniversalTime()) : "";
            // A null nullable int formats as an empty string, so the key is always present.
            parametros["timezoneSelecionado"] = timezoneSelecionado.ToString();
            // An unset flag defaults to "false"; a set one is sent as "True" or "False" from
            // bool.ToString.
            parametros["maiorQue"] = maiorQue.HasValue ? maiorQue.ToString() : "false";
            // first and skip pass paging straight through without validation.
            parametros["first"] = first.ToString();
            parametros["skip"] = skip.ToString();

            return _client.GetListaObjeto<VeiculoATelemetriaMotorista>("Veiculos/Consulta/CarregarVeiculosAlarmesTelemetriaPaginado", parametros);
        }

        #endregion Consulta

        #region Linha

        public ConcurrentDictionary<string, LinhaTabelaAtualInfo> CarregarLinhasDisponiveisEmOperacao()
        {
            return _servicoCache.CarregarLinhasDisponiveisEmOperacao();
        }

        public void AtualizarLinhaPorVeiculo(LinhaTabelaAtualInfo linhaAtual)
        {
            _servicoCache.AtualizarLinhaPorVeiculo(linhaAtual);
        }

        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            return _servicoCache.CarregarLinhas(codigoEmpresa);
        }

        #endregion Linha

        #region Grid

        public IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid()
        {
            return _servicoCache.CarregarVeiculosPeriodicosGrid();
        }

        public VeiculoItemGrid CarregarVeiculoPeriodicoGrid(int codigoVeiculo)
        {
            return _servicoCache.CarregarVeiculoPeriodicoGrid(codigoVeiculo);
        }

        public void SetarAtualizacaoAlarmes()
        {
            _servicoCache.SetarAtualizacaoAlarmes();
        }

        /// <summary>
        /// Unlike the parameterless overload, any non-null operations list forces a rebuild that
        /// bypasses the cache and is not stored. Only telemetry alarms whose alarm's operation code
        /// is in the list are kept; the grid and operations are not narrowed. With a null list and
        /// a cached value, the cached filters are returned unchanged.
        /// </summary>
        public FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos(List<int> operacoes)
        {
            FiltrosDisponiveisVE filtrosDisponiveis = _servicoCache.CarregarFiltrosDisponiveisVeiculos();

            if (filtrosDisponiveis == null || operacoes != null)
            {
                IEnumerable<VeiculoItemGrid> gridPeriodico = CarregarVeiculosPeriodicosGrid();

                IEnumerable<AlarmeEvento> alarmesTelemetria = _client.GetListaObjeto<AlarmeEvento>("Veiculos/Consulta/CarregarAlarmesTelemetria");

                filtrosDisponiveis = new FiltrosDisponiveisVE(gridPeriodico, alarmesTelemetria.Where(al => operacoes.Contains(al.ObjetoAlarme.OperacaoTecnologia.Operacao.Codigo)), CarregarOperacoes());

                return filtrosDisponiveis;
            }
            else
                return filtrosDisponiveis;
        }

        public IEnumerable<VeiculoItemGrid> RecarregarVeiculosPeriodicosGrid()
        {
            return _servicoCache.RecarregarVeiculosPeriodicosGrid();
        }

        #endregion Grid

        #region Alarme

        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            return _servicoCache.CarregarVeiculosOperacoesAlarmesPendentes();
        }

        public int CarregarQuantidadeAlarmesPendentesPorVeiculo(int codigoVeiculo, List<int> operacoes)
        {
            return _servicoCache.CarregarQuantidadeAlarmesPendentesPorVeiculo(codigoVeiculo, operacoes);
        }

        public IEnumerable<AlarmeEventoSom> CarregarSonsAlarmes()
        {
            return _servicoCache.CarregarSonsAlarmes();
        }

        /// <summary>
        /// Always goes to the endpoint for the given company; the cache is not consulted.
        /// </summary>
        public AlarmesPendentes CarregarAtualizacaoAlarme(int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _client.GetObject<AlarmesPendentes>("Veiculos/Consulta/CarregarAtualizacaoAlarme", param);
        }

        #endregion Alarme

        #region Carregar

        /// <summary>
        /// Returns cached lines first, then fetches the missing codes remotely in chunks and puts
        /// the combined list back into the cache. Cached lines come first in the result; fetched
        /// lines follow in the order the chunks finish, which can vary between calls.
        /// </summary>
        public IEnumerable<Linha> CarregarLinhasPorCodigo(List<int> list)
        {
            var linhasEmCache = _servicoCache.CarregarLinhasPorCodigo(list);

            // Lazy projection: each Contains call below enumerates the cached lines again.
            var codigosEmCache = linhasEmCache.Select(l => l.Codigo);

            // Codes repeated in the input and absent from the cache are requested once per
            // occurrence.
            var codigosPesquisa = list.Where(c => !codigosEmCache.Contains(c)).ToList();

            var retorno = new List<Linha>(linhasEmCache);

            // A local lock object, so it coordinates only the parallel workers of this one call.
            object _lockObj = new object();
            if (codigosPesquisa?.Count > 0)
            {
                // Each chunk produced by Partition(50) becomes one request with its codes as
                // codigos[0], codigos[1] and so on.
                codigosPesquisa.Partition(50).AsParallel().ForAll(item =>
                {
                    if (item != null && item.Count > 0)
                    {
                        Dictionary<string, string> parametros = new Dictionary<string, string>();

                        // Each worker has its own index and dictionary, so building parameters
                        // needs no lock.
                        int index = 0;
                        item.ForEach(a =>
                        {
                            parametros[String.Format("codigos[{0}]", index)] = a.ToString();
                            index++;
                        });

                        // List<T> is not thread-safe, so the AddRange must be locked; because the
                        // remote call is inside the same lock, the requests themselves run one at
                        // a time.
                        lock (_lockObj)
                        {
                            var respostaWebService = _client.GetListaObjeto<Linha>("Veiculos/Consulta/CarregarLinhasPorCodigos", parametros);

                            // A null response from a chunk adds nothing and does not stop the
                            // other chunks.
                            if (respostaWebService != null)
                                retorno.AddRange(respostaWebService.ToList());
                        }
                    }
                });
            }

            // Writes back the whole result, including lines that were already cached.
            _servicoCache.AdicionarLinhasNoCache(retorno);

            return retorno;
        }

        /// <summary>
        /// True when the endpoint returns at least one convocation link for the alarm; a null
        /// response counts as none.
        /// </summary>
        public bool ExisteConvocacaoParaAlarme(int codigoAlarme)
        {
            var filtroPesquisa = VeiculosEspecificacao.CarregarConvocacaoPorCodigo(codigoAlarme).Satisfeita();

            var convocacoes = _client.GetQuery<VinculoConvocacaoAlarme>("Veiculos/Consulta/CarregarVinculosConvocacoesAlarmes", filtroPesquisa);

            return convocacoes != null && convocacoes.FirstOrDefault() != null;
        }

        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            var parametros = new Dictionary<string, string>() { { "codigoAlarme", codigoAlarme.ToString() } };

            return _client.GetObject<VeiculoAlarme>("Veiculos/Consulta/CarregarAlarmePlotagem", parametros);
        }

        /// <summary>
        /// Sends the search date in UTC and the search condition as its GetHashCode() result, then
        /// converts the returned records to HistoricoDE.
        /// </summary>
        public IEnumerable<HistoricoDE> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intevaloHorasPontosHistorico, bool usarGMT)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataBusca", String.Format("{0:u}", dataBusca.ToUniversalTime()) },
                { "condicaoBuscaHistorico", condicaoBuscaHistorico.GetHashCode().ToString() },
                { "quantidade", quantidade.ToString() },
                { "intevaloHorasPontosHistorico", intevaloHorasPontosHistorico.ToString() },
                { "usarGMT", usarGMT.ToString() },
            };

            var listaRetorno = _client.GetListaObjeto<RastreamentoHistorico>("Veiculos/Consulta/CarregarHistoricoAdicional", parametros);

            return listaRetorno.MapearListaPara<HistoricoDE>();
        }
        #endregion Carregar

        public ListaJustificativas CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, int codigoEmpresa)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "regraOrigem", regraOrigem },
                {  "codigoEmpresa", codigoEmpresa.ToString()}
            };

            return _client.GetObject<ListaJustificativas>("Veiculos/Consulta/CarregarJustificativas", parametros);
        }

        /// <summary>
        /// SingleOrDefault returns null when no alarm matches and throws InvalidOperationException
        /// if the query returns more than one.
        /// </summary>
        public VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme)
        {
            var filtroPesquisa = VeiculosEspecificacao.CarregarAlarmePorCodigo(codigoAlarme).Satisfeita();

            var alarmes = _client.GetQuery<VeiculoAlarme>("Veiculos/Consulta/CarregarVeiculosAlarmes", filtroPesquisa);

            return alarmes.SingleOrDefault();
        }

        /// <summary>
        /// Cache first: on a miss, all operations are queried, added to the cache and returned. A
        /// null response returns a new empty list without caching it, so the next call queries
        /// again.
        /// </summary>
        public List<Operacoes> CarregarOperacoes()
        {
            var lista = _servicoCache.CarregarOperacoes();

            if (lista == null)
            {
                var filtroPesquisa = VeiculosEspecificacao.CarregarTodasOperacoes().Satisfeita();

                var listaConsulta = _client.GetQuery<Operacoes>("Veiculos/Consulta/CarregarOperacoes", filtroPesquisa);

                if (listaConsulta != null)
                {
                    // ToList runs twice on the query result, so the list stored in the cache and
                    // the list returned are separate instances.
                    AdicionarOperacoes(listaConsulta.ToList());

                    return listaConsulta.ToList();
                }

                return new List<Operacoes>();
            }
            else
                return lista;
        }

        public void AdicionarOperacoes(List<Operacoes> lista)
        {
            _servicoCache.AdicionarOperacoes(lista);
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigo)
        {
            var parametros = new Dictionary<string, string>();
            parametros["codigoTipoVeiculo"] = codigo.ToString();

            return _client.GetObject<TipoVeiculo>("Veiculos/Consulta/CarregarTiposVeiculosPorCodigo", parametros);
        }

        public IEnumerable<HistoricoPonto> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            var parametros = new Dictionary<string, string>() { { "codigoVeiculo", codigoVeiculo.ToString() }, { "quantidade", quantidade.ToString() } };

            var listaRetorno = _client.GetListaObjeto<RastreamentoHistorico>("Veiculos/Consulta/CarregarUltimosHistoricosPorQuantidade", parametros);

            return listaRetorno.MapearListaPara<HistoricoPonto>();
        }

        /// <summary>
        /// Results are converted to HistoricoPonto and sorted by Codigo ascending, not by time; the
        /// time zone values are sent as empty strings when null.
        /// </summary>
        public List<HistoricoPonto> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim, int? timezoneInicial, int? timezoneFinal)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataInicio", String.Format("{0:u}", dataInicio.ToUniversalTime()) },
                { "dataFim", String.Format("{0:u}", dataFim.ToUniversalTime()) },
                {  "timezoneInicial", timezoneInicial.ToString() }, {  "timezoneFinal", timezoneFinal.ToString() }
            };

            var histo = _client.GetListaObjeto<RastreamentoHistorico>("Veiculos/Consulta/CarregarRastreamentosHistoricos", parametros).ToList();

            return histo.MapearListaPara<HistoricoPonto>().OrderBy(c => c.Codigo).ToList();
        }

        public List<ItemSelecionavel> CarregarLinhasVeiculos(int codigoEmpresa)
        {
            return _servicoCache.CarregarLinhasVeiculos(codigoEmpresa);
        }

        public void AtualizarCacheVeiculoItemGrid(VeiculoItemGrid veiculo)
        {
            this._servicoCache.AtualizarCacheVeiculoItemGrid(veiculo);
        }

        public IEnumerable<Forma> CarregarFormas(string valor, int codigoEmpresa)
        {
            var filtroPesquisa = VeiculosEspecificacao.CarregarFormas(valor, codigoEmpresa).Satisfeita();

            return _client.GetQuery<Forma>("Veiculos/Consulta/ConsultarFormasComCoordenadas", filtroPesquisa);
        }

        public IEnumerable<Referencia> ConsultaReferencia(string valor, int codigoEmpresa)
        {
            var filtroPesquisa = VeiculosEspecificacao.CarregarReferencias(valor, codigoEmpresa).Satisfeita();

            return _client.GetQuery<Referencia>("Veiculos/Consulta/ConsultaReferencia", filtroPesquisa);
        }

        /// <summary>
        /// Posts the whole query object as the request body instead of building query parameters.
        /// </summary>
        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            return _client.PostObject<IEnumerable<Passagens>, ConsultaPassagem>("Veiculos/Consulta/CarregarPassagens", consultaPassagem);
        }

        public DetalhesPassagem CarregarDetalhesPassagem(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataInicio", String.Format("{0:u}", dataInicio.ToUniversalTime()) },
                { "dataFim", String.Format("{0:u}", dataFim.ToUniversalTime()) }
            };

            return _client.GetObject<DetalhesPassagem>("Veiculos/Consulta/CarregarDetalhesPassagem", parametros);
        }

        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoTipoUsuario", codigoTipoUsuario.ToString() }
            };

            return _client.GetObject<PermissoesControlePassagem>("Veiculos/Consulta/CarregarPermissoesControlePassagemTipoUsuario", parametros);
        }

        public IEnumerable<LinhaDE> CarregarLinhaVeiculo(string codigos)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigos", codigos }
            };

            return _client.GetListaObjeto<LinhaDE>("Veiculos/Consulta/CarregarLinhaVeiculo", parametros);
        }

        public List<EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal()
        {
            return _servicoCache.CarregarMotoristasVeiculosTempoReal();
        }

        public IEnumerable<SessaoLogadaMotorista> CarregarTodasSessoesLogadasMotorista()
        {
            return _servicoCache.CarregarTodasSessoesLogadasMotorista();
        }

        public string BuscarHodometroVeiculo(int codigoVeiculo)
        {
            var parametros = new Dictionary<string, string>()
            {
                { "codigoVeiculo", codigoVeiculo.ToString() }
            };

            return _client.GetObject<string>("Veiculos/Consulta/BuscarHodometroVeiculo", parametros);
        }

        /// <summary>
        /// Sends an empty parameter dictionary, so the endpoint receives no filters.
        /// </summary>
        public IEnumerable<LinhaTabelaAtualInfo> CarregarLinhasOperacoesTempoRealSinoticoVeiculos()
        {
            var parametros = new Dictionary<string, string>() { };

            return _client.GetListaObjeto<LinhaTabelaAtualInfo>("Veiculos/Consulta/CarregarLinhasOperacoesTempoRealSinoticoVeiculos", parametros);
        }

        /// <summary>
        /// A null response becomes an empty list; otherwise ToList returns a new copy of the posted
        /// result.
        /// </summary>
        public List<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            var lista = _client.PostObject<List<VeiculoManutencao>, List<int>>("Veiculos/Consulta/CarregarManutencaoVeiculo", codigosVeiculos);

            return lista != null ? lista.ToList() : new List<VeiculoManutencao>();
        }

        /// <summary>
        /// Uses a separate service whose base URL comes from an appSettings entry; a missing or
        /// empty entry returns an empty list without any call.
        /// </summary>
        public IEnumerable<LinhaDE> CarregarLinhasBrabelix()
        {
            string url = ConfigurationManager.AppSettings["UrlServiçoBrabelix"];

            if (!string.IsNullOrEmpty(url))
            {
                // A new client is created and disposed for each call instead of using the shared
                // one.
                using (ClienteGenerico cliente = new ClienteGenerico(url))
                {
                    try
                    {
                        // The empty relative path makes the request go to the configured URL
                        // itself.
                        return cliente.GetListaObjeto<LinhaDE>("");
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and swallowed, so a failed call returns the same empty
                        // list as a service with no lines.
                        Logger.Error(ex);
                    }
                }
            }

            return new List<LinhaDE>();
        }
    }
}
