/*
 * Answers vehicle queries from a shared cache where it can and falls back to the remote client
 * (IClienteGenerico) or to an inner query service. Cache-aware methods read entries under keys
 * built by GerarChaveCache. On a miss they fetch from "Veiculos/Consulta/..." routes and write the
 * result back. Grid vehicles are stored twice: once as the whole list and once per vehicle. A
 * forced reload also publishes a periodic point to the message queue when a vehicle's timestamp
 * has advanced. Entries such as filters, operations and lines are written by one method and read
 * by another, so the writer must run before the reader finds data.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.Veiculos.Entidades;
using Dominio.Comum.Especificacao;
using Dominio.Operacao.ObjetoValor;
using Dominio.Veiculos.Contratos.Aplicacao;
using Dominio.Veiculos.Eventos;
using Dominio.Veiculos.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using HistoricoDE = Dominio.Veiculos.ObjetoValor.HistoricoDE;
using VeiculoAlarme = Contexto.Veiculos.Entidades.VeiculoAlarme;
using VeiculoAlarmeResumo = Contexto.Veiculos.Entidades.VeiculoAlarmeResumo;
using VeiculoManutencao = Dominio.Veiculos.ObjetoValor.VeiculoManutencao;
using Dominio.Veiculos.Especificacao.Comparador;
using Operacoes = Contexto.Comum.Entidades.Operacoes;
using Veiculo = Contexto.Veiculos.Entidades.Veiculo;
using LinhaDE = Dominio.Veiculos.ObjetoValor.LinhaDE;
using ListaJustificativas = Dominio.Veiculos.ObjetoValor.ListaJustificativas;
using Referencia = Contexto.Veiculos.Entidades.Referencia;
using Dominio.Veiculos.Especificacao;

namespace Dominio.Veiculos.Servicos.Aplicacao
{
    /// <summary>
    /// Implements IDisposable because it takes ownership of the client passed to its constructors
    /// and disposes it when it is itself disposed.
    /// </summary>
    public class VeiculosConsultaServicoCache : IVeiculosConsultaServico, System.IDisposable
    {
        #region Construtores

        /// <summary>
        /// As consultas que não guardam nada em cache vão ao serviço de aplicação que criou este cache.
        /// </summary>
        public VeiculosConsultaServicoCache(ICache cache, IClienteGenerico cliente, IVeiculosConsultaServico servico) : this(cache, cliente)
        {
            // Only this constructor sets _servico; instances built with the two-argument
            // constructor leave it null, and every forwarding method in the data-service region
            // would then throw NullReferenceException.
            _servico = servico;
        }

        public VeiculosConsultaServicoCache(ICache cache, IClienteGenerico cliente)
        {
            _cache = cache;
            _cliente = cliente;

            // Registers the maps on AutoMapper's static Mapper; CarregarHistoricoAdicional depends
            // on the RastreamentoHistorico to HistoricoDE map registered here.
            Mapper.CreateMap<VeiculoAlarmeRastreamentoGeral, VeiculoATelemetriaMotorista>();
            Mapper.CreateMap<RastreamentoHistorico, HistoricoPonto>();
            Mapper.CreateMap<RastreamentoHistorico, HistoricoDE>();
        }

        #endregion

        #region Atributos

        private readonly ICache _cache;
        private readonly IClienteGenerico _cliente;
        private readonly IVeiculosConsultaServico _servico;
        /// <summary>
        /// Taken only by LimparCacheVeiculoAlarmeRastreamentoGeral, so it serializes concurrent
        /// clears on the same instance but not the reads and writes done by other methods.
        /// </summary>
        private readonly object _lock = new object();

        #endregion

        #region Destrutores

        /// <summary>
        /// Disposes the owned client and suppresses finalization, so the finalizer below does not
        /// run again for an instance already disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // With disposing false (finalizer path) the client is left alone, since another
            // finalizable object may already have been collected.
            if (disposing && _cliente != null)
                _cliente.Dispose();
        }

        ~VeiculosConsultaServicoCache()
        {
            Dispose(false);
        }

        #endregion

        #region Métodos Públicos

        public IEnumerable<VeiculoRastreamentoGeral> CarregarVeiculosRastreamentoGeral(List<Veiculo> codigoVeiculos)
        {
            // Reads every entry whose key starts with the vehicle key prefix, which is the same
            // builder CarregarCacheVeiculoAlarmeRastreamentoGeral uses per vehicle; the argument
            // list is not consulted.
            IEnumerable<VeiculoRastreamentoGeral> veiculos = _cache.CarregarPorInicioChave<VeiculoRastreamentoGeral>(GerarChaveCache.ChaveVeiculo(""));

            // An empty set is turned into null, so callers test for null rather than for an empty
            // sequence.
            return (veiculos != null && veiculos.Any()) ? veiculos : null;
        }

        public VeiculoRastreamentoGeral CarregarVeiculoRastreamentoGeralPorCodigo(int codigoVeiculo)
        {
            // Takes the first entry whose key starts with the vehicle's key; returns null when
            // nothing matches.
            return _cache.CarregarPorInicioChave<VeiculoRastreamentoGeral>(GerarChaveCache.ChaveVeiculo(codigoVeiculo.ToString())).FirstOrDefault();
        }

        /// <summary>
        /// Fills the two entries read by CarregarVeiculosRastreamentoGeral and
        /// CarregarFiltrosDisponiveisVeiculos; a null or empty vehicle list and a null filter are
        /// each skipped on their own, so one can be stored without the other.
        /// </summary>
        public void CarregarCacheVeiculoAlarmeRastreamentoGeral(List<VeiculoRastreamentoGeral> veiculos, FiltrosDisponiveisVE filtrosDisponiveis)
        {
            if (veiculos != null && veiculos.Count > 0)
            {
                foreach (VeiculoRastreamentoGeral veiculoRastreamentoGeral in veiculos)
                {
                    // Adding under a code that is already cached stores the new object under the
                    // same key, so the latest snapshot of each vehicle is kept.
                    _cache.Adicionar(GerarChaveCache.ChaveVeiculo(veiculoRastreamentoGeral.CodigoVeiculo), veiculoRastreamentoGeral);
                }
            }

            if (filtrosDisponiveis != null)
                _cache.Adicionar(GerarChaveCache.ChaveFiltrosDisponiveisVE(), filtrosDisponiveis);
        }

        public void LimparCacheVeiculoAlarmeRastreamentoGeral()
        {
            lock (_lock)
            {
                // Removes the whole vehicle key set and then the filter entry, undoing what
                // CarregarCacheVeiculoAlarmeRastreamentoGeral wrote.
                _cache.RemoverConjunto(GerarChaveCache.ChaveVeiculo(string.Empty));
                _cache.RemoverConjunto(GerarChaveCache.ChaveFiltrosDisponiveisVE());
            }
        }

        public void AtualizarLinhaPorVeiculo(LinhaTabelaAtualInfo linhaAtual)
        {
            // The dictionary is created lazily: when the cache has none, a new one is stored under
            // the vehicle-line key before the first entry is written.
            ConcurrentDictionary<string, LinhaTabelaAtualInfo> linhasUltimoDesempenho = CarregarLinhasDisponiveisEmOperacao();
            if (linhasUltimoDesempenho == null)
            {
                linhasUltimoDesempenho = new ConcurrentDictionary<string, LinhaTabelaAtualInfo>();
                _cache.Adicionar(GerarChaveCache.ChaveVeiculoLinha(), linhasUltimoDesempenho);
            }

            // Keyed by IdentificadorVeiculo, so a second call for the same vehicle replaces its
            // previous line instead of adding one; a null argument throws here.
            linhasUltimoDesempenho[linhaAtual.IdentificadorVeiculo] = linhaAtual;
        }

        public IEnumerable<Linha> CarregarLinhas(int codigoEmpresa)
        {
            Dictionary<string, string> parms = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString() }
            };

            // No cache is used here; every call goes to the remote route with the company code as
            // a query parameter.
            var linhas = _cliente.GetListaObjeto<Linha>("Veiculos/Consulta/CarregarLinhas", parms);

            if (linhas != null && linhas.Any())
                return linhas;
            // An empty result is reported as null, which CarregarLinhasVeiculos relies on to skip
            // caching.
            return null;
        }

        public IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid()
        {
            // The whole list is fetched only when its key is missing; once filled, later calls
            // return the cached list until RecarregarVeiculosPeriodicosGrid replaces it.
            var veiculos = _cache.Carregar<IEnumerable<VeiculoItemGrid>>(GerarChaveCache.GetKeyVeiculosGridSinVeiculos());

            if (veiculos == null)
            {
                veiculos = _cliente.GetListaObjeto<VeiculoItemGrid>("Veiculos/Consulta/CarregarVeiculosGridSinVeiculosComPeriodico", new Dictionary<string, string>());
                // Besides the list, each item is stored under its own per-vehicle key, which is
                // what CarregarVeiculoPeriodicoGrid reads first.
                _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSinVeiculos(), veiculos);
                if (veiculos != null)
                    foreach (var veiculo in veiculos)
                        _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(veiculo.CodigoVeiculo), veiculo);
            }

            return veiculos;
        }

        public VeiculoItemGrid CarregarVeiculoPeriodicoGrid(int codigoVeiculo)
        {
            // Lookup order is: the per-vehicle entry; then the full list load (which fetches only
            // if the list key is missing); then a single-vehicle remote call whose result is
            // returned without being cached.
            var veiculo = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(codigoVeiculo));

            if (veiculo == null)
            {
                CarregarVeiculosPeriodicosGrid();
                veiculo = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(codigoVeiculo));

                if (veiculo == null)
                {
                    var parms = new Dictionary<string, string>
                    {
                        { "codigoVeiculo", codigoVeiculo.ToString() }
                    };

                    veiculo = _cliente.GetObject<VeiculoItemGrid>("Veiculos/Consulta/CarregarVeiculoGridSinVeiculosComPeriodico", parms);
                }
            }
            return veiculo;
        }

        /// <summary>
        /// For each cached grid vehicle that has at least one pending-alarm summary with the same
        /// CodigoVeiculo, rewrites its per-vehicle entry; vehicles without pending alarms are left
        /// as they are.
        /// </summary>
        public void SetarAtualizacaoAlarmes()
        {
            var veiculos = CarregarVeiculosPeriodicosGrid();

            if (veiculos != null && veiculos.Any())
            {
                var alarmesPendentes = _cliente.GetListaObjeto<VeiculoAlarmeResumo>("Veiculos/Consulta/CarregarAlarmesPendentesVeiculos", new Dictionary<string, string>());
                if (alarmesPendentes != null && alarmesPendentes.Any())
                {
                    foreach (var veiculo in veiculos)
                    {
                        // Linear search per vehicle, so the cost grows with vehicles times alarm
                        // summaries.
                        var alr = alarmesPendentes.FirstOrDefault(r => r.CodigoVeiculo == veiculo.CodigoVeiculo);
                        if (alr != null)
                            _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(veiculo.CodigoVeiculo), veiculo);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike CarregarVeiculosPeriodicosGrid, this always fetches from the remote route and
        /// overwrites both the list entry and each per-vehicle entry.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> RecarregarVeiculosPeriodicosGrid()
        {
            IEnumerable<VeiculoItemGrid> veiculos = _cliente.GetListaObjeto<VeiculoItemGrid>("Veiculos/Consulta/CarregarVeiculosGridSinVeiculosComPeriodico", new Dictionary<string, string>());

            if (veiculos != null)
            {
                _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSinVeiculos(), veiculos);
                foreach (var veiculo in veiculos)
                {
                    var veiculoAnt = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(veiculo.CodigoVeiculo));

                    // A point is published only when an older entry exists, its DataHora is
                    // strictly earlier (a lifted nullable comparison is false if either side is
                    // null), and all six position fields are present. For example, a cached 10:00
                    // and a fetched 10:05 send a point; an unchanged 10:05 or a first-ever load
                    // sends nothing.
                    if (veiculoAnt != null && veiculoAnt.DataHora < veiculo.DataHora &&
                        veiculo.DataHora != null && veiculo.Latitude != null && veiculo.Longitude != null && veiculo.Hodometro != null && veiculo.Horimetro != null && veiculo.Velocidade != null)
                    {
                        DBClientMQObservable ponto = DBClientMQObservable.Instance();

                        // The .Value reads cannot throw because the condition above has already
                        // checked each of these nullable fields for null.
                        var veiculoMq = new TPontoPeriodico
                        {
                            CodigoVeiculo = veiculo.CodigoVeiculo,
                            DataHora = veiculo.DataHora.Value,
                            Latitude = veiculo.Latitude.Value,
                            Longitude = veiculo.Longitude.Value,
                            Hodometro = veiculo.Hodometro.Value,
                            Horimetro = veiculo.Horimetro.Value,
                            Velocidade = veiculo.Velocidade.Value,
                            Parado = veiculo.Parado,
                            CodigoAVL = veiculo.CodigoDispositivo
                        };

                        ponto.EnviaPeriodico(veiculoMq);
                    }

                    _cache.Adicionar(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(veiculo.CodigoVeiculo), veiculo);
                }
            }

            return veiculos;
        }

        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            return _cliente.GetListaObjeto<OperacaoVeiculoAlarmePendentes>("Veiculos/Consulta/CarregarVeiculosOperacoesAlarmesPendentes", new Dictionary<string, string>());
        }

        /// <summary>
        /// Sums TotalAlarmesPendentes over rows that match both the vehicle and one of the given
        /// operations. For example, with rows (vehicle 5, op 1, 3), (vehicle 5, op 2, 4) and
        /// (vehicle 6, op 1, 9), vehicle 5 and operations [1] yields 3.
        /// </summary>
        public int CarregarQuantidadeAlarmesPendentesPorVeiculo(int codigoVeiculo, List<int> operacoes)
        {
            var totalAlarmesPendentes = 0;

            // Each call refetches all pending-alarm rows from the remote route; nothing is cached.
            var veiculoOperacoesAlarmesPendentes = CarregarVeiculosOperacoesAlarmesPendentes().ToList();

            if (veiculoOperacoesAlarmesPendentes != null && veiculoOperacoesAlarmesPendentes.Count > 0)
                totalAlarmesPendentes = veiculoOperacoesAlarmesPendentes.Where(p => p.CodigoVeiculo == codigoVeiculo && operacoes.Contains(p.CodigoOperacao)).Sum(r => r.TotalAlarmesPendentes);

            return totalAlarmesPendentes;
        }

        public IEnumerable<AlarmeEventoSom> CarregarSonsAlarmes()
        {
            Dictionary<string, string> parms = new Dictionary<string, string>();
            IEnumerable<AlarmeEventoSom> sonsAlarmes = _cache.Carregar<IEnumerable<AlarmeEventoSom>>(GerarChaveCache.GetKeyAlarmesEventosSom());
            // An empty cached list counts as a miss, so an empty remote result is stored but
            // refetched on the next call.
            if (sonsAlarmes == null || !sonsAlarmes.Any())
            {
                sonsAlarmes = _cliente.GetListaObjeto<AlarmeEventoSom>("Veiculos/Consulta/CarregarSonsAlarmes", parms);
                _cache.Adicionar(GerarChaveCache.GetKeyAlarmesEventosSom(), sonsAlarmes);
            }
            return sonsAlarmes;
        }

        public IEnumerable<Linha> CarregarLinhasPorCodigo(List<int> codigoLinhas)
        {
            // Reads only the cache and never calls the remote route; lines appear here only after
            // AdicionarLinhasNoCache has stored them.
            var linhasEmCache = _cache.Carregar<List<Linha>>(GerarChaveCache.ChaveLinhas());
            if (linhasEmCache == null)
            {
                linhasEmCache = new List<Linha>();
                _cache.Adicionar(GerarChaveCache.ChaveLinhas(), linhasEmCache);
            }

            // Where is lazy, so codigoLinhas is read when the caller enumerates the result, not
            // when this method returns.
            return linhasEmCache.Where(l => codigoLinhas.Contains(l.Codigo));
        }

        /// <summary>
        /// Merges incoming lines into the cached line list. Lines already present by
        /// ComparadorLinha are skipped, and the merged list is written back under the same key.
        /// </summary>
        public void AdicionarLinhasNoCache(IEnumerable<Linha> lista)
        {
            try
            {
                var linhasEmCache = _cache.Carregar<List<Linha>>(GerarChaveCache.ChaveLinhas());
                if (linhasEmCache == null)
                    linhasEmCache = new List<Linha>();

                var linhasEmCacheClone = linhasEmCache.CloneList();
                // Except yields distinct elements, so duplicates inside lista are also collapsed
                // by the comparer, not just those already cached; a null lista throws here and is
                // caught below.
                var novasLinhas = lista.Except(linhasEmCacheClone, ComparadorLinha.Instance);

                var novasLinhasClone = novasLinhas.CloneList();
                // Clears the navigation collections on the items taken from novasLinhasClone
                // before they are cached; the item order in the list does not matter, so the
                // parallel loop is used.
                novasLinhasClone.AsParallel().ForAll(item =>
                {
                    item.LinhasEnlaces = null;
                    item.LinhasEntidades = null;
                    item.LinhasFormas = null;
                    item.LinhasItinerarios = null;
                    item.LinhasTabelas = null;
                    item.LinhasTerminais = null;
                    item.Rotogramas = null;
                });

                linhasEmCacheClone.AddRange(novasLinhasClone);

                Logger.Info("Linhas inseridas no cache: " + string.Join(",", linhasEmCacheClone.Select(li => li.Codigo).ToList()), TipoInfoLogger.Padrao);
                // The write is the last step in the try block, so any earlier exception leaves the
                // cached list as it was.
                _cache.Adicionar(GerarChaveCache.ChaveLinhas(), linhasEmCacheClone);
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and not rethrown, so callers get no sign that the merge
                // failed.
                Logger.Error(ex);
            }
        }

        public List<Contexto.Comum.Entidades.EstatisticosAvlsSessoes> CarregarMotoristasVeiculosTempoReal()
        {
            // The list is cached for one minute from DateTime.Now, so repeated calls within that
            // minute share one remote fetch.
            var motoristas = _cache.Carregar<List<Contexto.Comum.Entidades.EstatisticosAvlsSessoes>>(GerarChaveCache.GetKeyMotoristasTempoReal());
            if (motoristas == null)
            {
                var motoristasDB = _cliente.GetListaObjeto<Contexto.Comum.Entidades.EstatisticosAvlsSessoes>("Veiculos/Consulta/CarregarMotoristasVeiculosTempoReal");
                if (motoristasDB != null && motoristasDB.Any())
                {
                    _cache.AdicionarComExpiracao(GerarChaveCache.GetKeyMotoristasTempoReal(), motoristasDB, DateTime.Now.AddMinutes(1.0));
                    return motoristasDB.ToList();
                }
                // A null or empty remote result is not cached and is returned as null, so the next
                // call queries again.
                return null;
            }
            else
                return motoristas;
        }

        /// <summary>
        /// As sessões mudam a cada login ou logout, por isso vêm sempre do serviço de dados.
        /// </summary>
        public IEnumerable<SessaoLogadaMotorista> CarregarTodasSessoesLogadasMotorista()
        {
            return _cliente.GetListaObjeto<SessaoLogadaMotorista>("Veiculos/Consulta/CarregarTodasSessoesLogadasMotorista");
        }

        public List<ItemSelecionavel> CarregarLinhasVeiculos(int codigoEmpresa)
        {
            // Cached per company; an empty cached list is treated as a miss and rebuilt.
            var linhas = _cache.Carregar<List<ItemSelecionavel>>(GerarChaveCache.ChaveLinhasVeiculos(codigoEmpresa));
            if (linhas == null || !linhas.Any())
            {
                var linhasVeiculos = CarregarLinhas(codigoEmpresa);
                if (linhasVeiculos != null)
                {
                    // Keeps lines with Ativo "T" and Apagado "F" and formats each as
                    // "Identificador - Descricao" with the code as value. For example,
                    // Identificador "101", Descricao "Centro" and code 12 give Text "101 - Centro"
                    // and Value "12".
                    linhas = linhasVeiculos.Where(l => l.Ativo.Equals("T") && l.Apagado.Equals("F"))
                                                         .Select(l => new ItemSelecionavel
                                                         {
                                                             Text = string.Format("{0} - {1}", l.Identificador, l.Descricao),
                                                             Value = l.Codigo.ToString()
                                                         }).ToList();

                    _cache.Adicionar(GerarChaveCache.ChaveLinhasVeiculos(codigoEmpresa), linhas);
                }
            }

            // When CarregarLinhas returns null, nothing is stored and the value read from the
            // cache (null or empty) is returned.
            return linhas;
        }

        public FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos()
        {
            // Cache only: returns null until CarregarCacheVeiculoAlarmeRastreamentoGeral has
            // stored filters, and again after LimparCacheVeiculoAlarmeRastreamentoGeral.
            return _cache.Carregar<FiltrosDisponiveisVE>(GerarChaveCache.ChaveFiltrosDisponiveisVE());
        }

        public ConcurrentDictionary<string, LinhaTabelaAtualInfo> CarregarLinhasDisponiveisEmOperacao()
        {
            // Returns the dictionary written by AtualizarLinhaPorVeiculo, or null if no line has
            // been recorded yet.
            return _cache.Carregar<ConcurrentDictionary<string, LinhaTabelaAtualInfo>>(GerarChaveCache.ChaveVeiculoLinha());
        }

        public FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos(List<int> operacoes)
        {
            // Reads the same single filter entry as the parameterless overload; the operations
            // list does not enter the key.
            return _cache.Carregar<FiltrosDisponiveisVE>(GerarChaveCache.ChaveFiltrosDisponiveisVE());
        }

        public List<Operacoes> CarregarOperacoes()
        {
            // Cache only: returns whatever AdicionarOperacoes last stored, or null.
            return _cache.Carregar<List<Operacoes>>(GerarChaveCache.ChaveOperacoesEmCache());
        }

        public void AdicionarOperacoes(List<Operacoes> lista)
        {
            _cache.Adicionar(GerarChaveCache.ChaveOperacoesEmCache(), lista);
        }

        public void AtualizarCacheVeiculoItemGrid(VeiculoItemGrid veiculo)
        {
            // Keyed by the item's Codigo under the same per-vehicle grid key family that
            // CarregarVeiculoPeriodicoGrid reads.
            _cache.Atualizar(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(veiculo.Codigo), veiculo);
        }

        #endregion
            #region Consultas ao serviço de dados

        /// <summary>
        /// Each method in this region forwards unchanged to _servico, so it needs the
        /// three-argument constructor.
        /// </summary>
        public IEnumerable<LinhaTabelaAtualInfo> CarregarLinhasOperacoesTempoRealSinoticoVeiculos()
        {
            return _servico.CarregarLinhasOperacoesTempoRealSinoticoVeiculos();
        }

        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            return _servico.CarregarPermissoesControlePassagemTipoUsuario(codigoTipoUsuario);
        }

        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(int codigoVeiculo, List<int> codigosOperacoes, List<int> alarmesSelecionados, List<string> status, DateTime? dataHora, int? timezoneSelecionado, bool? maiorQue, int first, int skip, int nivelAcesso)
        {
            return _servico.CarregarVeiculosAlarmesTelemetria(codigoVeiculo, codigosOperacoes, alarmesSelecionados, status, dataHora, timezoneSelecionado, maiorQue, first, skip, nivelAcesso);
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigo)
        {
            return _servico.CarregarTiposVeiculosPorCodigo(codigo);
        }

        public AlarmesPendentes CarregarAtualizacaoAlarme(int codigoEmpresa)
        {
            return _servico.CarregarAtualizacaoAlarme(codigoEmpresa);
        }

        public bool ExisteConvocacaoParaAlarme(int codigoAlarme)
        {
            return _servico.ExisteConvocacaoParaAlarme(codigoAlarme);
        }

        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            return _servico.CarregarAlarmePlotagem(codigoAlarme);
        }

        public List<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            return _servico.CarregarManutencaoVeiculo(codigosVeiculos);
        }

        public ListaJustificativas CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, int codigoEmpresa)
        {
            return _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, codigoEmpresa);
        }

        public VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme)
        {
            return _servico.CarregarAlarmePorCodigoDetalhes(codigoAlarme);
        }

        public IEnumerable<HistoricoPonto> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            return _servico.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
        }

        public List<HistoricoPonto> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim, int? timezoneInicial, int? timezoneFinal)
        {
            return _servico.CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim, timezoneInicial, timezoneFinal);
        }

        public IEnumerable<Forma> CarregarFormas(string valor, int codigoEmpresa)
        {
            return _servico.CarregarFormas(valor, codigoEmpresa);
        }

        public IEnumerable<Referencia> ConsultaReferencia(string valor, int codigoEmpresa)
        {
            return _servico.ConsultaReferencia(valor, codigoEmpresa);
        }

        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            return _servico.CarregarPassagens(consultaPassagem);
        }

        public DetalhesPassagem CarregarDetalhesPassagem(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarDetalhesPassagem(codigoVeiculo, dataInicio, dataFim);
        }

        public string BuscarHodometroVeiculo(int codigoVeiculo)
        {
            return _servico.BuscarHodometroVeiculo(codigoVeiculo);
        }

        public IEnumerable<LinhaDE> CarregarLinhaVeiculo(string codigos)
        {
            return _servico.CarregarLinhaVeiculo(codigos);
        }

        /// <summary>
        /// As linhas do serviço Brabelix (endereço em UrlServiçoBrabelix) ficam em cache até serem
        /// trocadas; sem endereço configurado a lista vem vazia.
        /// </summary>
        public IEnumerable<LinhaDE> CarregarLinhasBrabelix()
        {
            // The configured URL is both the remote endpoint and the cache key, so changing the
            // setting starts a separate cache entry.
            string url = System.Configuration.ConfigurationManager.AppSettings["UrlServiçoBrabelix"];
            if (string.IsNullOrEmpty(url))
                return new List<LinhaDE>();

            var linhas = _cache.Carregar<List<LinhaDE>>(url);
            if (linhas == null)
            {
                // A dedicated client is created for this URL and disposed right after the call;
                // the owned _cliente is not used here.
                using (var cliente = new ClienteGenerico(url))
                {
                    // A null remote result becomes an empty list, so the method never returns null
                    // once a URL is configured.
                    linhas = (cliente.GetListaObjeto<LinhaDE>("", new Dictionary<string, string>()) ?? new List<LinhaDE>()).ToList();
                }

                // Empty results are not cached, so each call without data repeats the remote
                // request.
                if (linhas.Any())
                    _cache.Adicionar(url, linhas);
            }

            return linhas;
        }

        public IEnumerable<HistoricoDE> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, Enumeradores.CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade, int intevaloHorasPontosHistorico, bool usarGMT)
        {
            // All values are sent as strings: the date is converted to UTC and formatted with the
            // "u" sortable pattern, the enum is sent as its integer value, and the bool as "True"
            // or "False".
            var parametros = new Dictionary<string, string>
            {
                { "codigoVeiculo", codigoVeiculo.ToString() },
                { "dataBusca", String.Format("{0:u}", dataBusca.ToUniversalTime()) },
                { "condicaoBuscaHistorico", ((int)condicaoBuscaHistorico).ToString() },
                { "quantidade", quantidade.ToString() },
                { "intevaloHorasPontosHistorico", intevaloHorasPontosHistorico.ToString() },
                { "usarGMT", usarGMT.ToString() }
            };
            var historicos = _cliente.GetListaObjeto<RastreamentoHistorico>("Veiculos/Consulta/CarregarHistoricoAdicional", parametros);

            // Relies on the RastreamentoHistorico to HistoricoDE map registered in the
            // constructor.
            return Mapper.Map<IEnumerable<HistoricoDE>>(historicos);
        }

        /// <summary>
        /// Writes a list as indexed entries, for example nome "ids" with values [4, 7] gives
        /// "ids[0]" = "4" and "ids[1]" = "7"; a null or empty list sets the plain name to null
        /// instead.
        /// </summary>
        private static void AdicionarLista<T>(Dictionary<string, string> parametros, string nome, List<T> valores)
        {
            if (valores == null || valores.Count == 0)
            {
                parametros[nome] = null;
                return;
            }

            for (int i = 0; i < valores.Count; i++)
                parametros[String.Format("{0}[{1}]", nome, i)] = valores[i].ToString();
        }

        #endregion
    }
}
