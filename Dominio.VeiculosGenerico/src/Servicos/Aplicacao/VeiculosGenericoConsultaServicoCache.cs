/*
 * Serves vehicle grid rows, alarm summaries and alarm popups from an ICache, and fills missing
 * keys by asking the remote client `_cliente`. All other queries go to an inner
 * IVeiculosGenericoConsultaServico. Each vehicle row is stored twice: once under a key for the
 * whole list and once under a key for that vehicle. The loaders write both keys, while the event
 * handlers (status, periodic position, alarm dates, commands) change the row they read for a
 * single vehicle. The alarm summary is a cached List that the add and remove methods edit and the
 * popup builders query, all under `_lock`. CarregarDescricaoAlarmeEvento keeps the Critico flags
 * on that list in step with the shared HelperAlarmeEvento dictionary.
 */
using AutoMapper;
using Contexto.Comum.Entidades;
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Contratos.Aplicacao;
using Dominio.VeiculosGenerico.Especificacao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dominio.VeiculosGenerico.Helpers;
using Dominio.VeiculosGenerico.ObjetoValor.Eventos;
using InfraEstrutura.Geral;
using Dominio.VeiculosGenerico.ObjetoValor;
using InfraEstrutura;
using Dominio.VeiculosGenerico.Enumeradores;
using OperacaoVeiculoAlarmeResumo = Contexto.VeiculosGenerico.Entidades.OperacaoVeiculoAlarmeResumo;
using Setor = Contexto.VeiculosGenerico.Entidades.Setor;
using Aplicacao.Geral;

namespace Dominio.VeiculosGenerico.Servicos.Aplicacao
{
    public class VeiculosGenericoConsultaServicoCache : IVeiculosGenericoConsultaServico
    {
        /// <summary>
        /// Holds the vehicle grid list, the rows for single vehicles, the available filters and the
        /// alarm summary list, each under a key built by GerarChaveCache.
        /// </summary>
        private readonly ICache _cache;
        /// <summary>
        /// Remote client that answers cache misses and the queries that bypass the cache, addressed
        /// by relative "VeiculosGenerico/Consulta/..." routes.
        /// </summary>
        private readonly IClienteGenerico _cliente;
        /// <summary>
        /// Set only by the three-argument constructor, so every forwarding method in the "Consultas
        /// ao servidor de dados" region needs an instance built that way.
        /// </summary>
        private readonly IVeiculosGenericoConsultaServico _servico;
        /// <summary>
        /// Guards the cached alarm summary list and the queries that read it. C# locks are
        /// reentrant, so a locked method can call another locked method on the same thread (for
        /// example AdicionarVeiculoAlarmeResumo into CarregarDescricaoAlarmeEvento) without
        /// deadlocking.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// As consultas que não guardam nada em cache vão ao serviço de aplicação que criou este cache.
        /// </summary>
        public VeiculosGenericoConsultaServicoCache(ICache cache, IClienteGenerico cliente, IVeiculosGenericoConsultaServico servico) : this(cache, cliente)
        {
            _servico = servico;
        }

        /// <summary>
        /// Built with this constructor alone, `_servico` stays null, and only the methods that use
        /// `_cache` and `_cliente` have what they need.
        /// </summary>
        public VeiculosGenericoConsultaServicoCache(ICache cache, IClienteGenerico cliente)
        {
            _cache = cache;
            _cliente = cliente;

            // These calls register AutoMapper's static maps on every construction.
            // RastreamentoHistorico to HistoricoPonto is the conversion the history methods below
            // ask for through MapearListaPara.
            Mapper.CreateMap<VeiculoAlarmeRastreamentoGeral, VeiculoATelemetriaMotorista>();
            Mapper.CreateMap<RastreamentoHistorico, HistoricoPonto>();
        }

        #region Disposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Holds no resources to release, so both the Dispose call and the finalizer end here with
        /// nothing to do.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

        }

        ~VeiculosGenericoConsultaServicoCache()
        {
            Dispose(false);
        }

        #endregion Disposable

        /// <summary>
        /// Reads only the cache and never calls the client, so it returns null until some other
        /// code has stored the filters under this key.
        /// </summary>
        public FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos()
        {
            return _cache.Carregar<FiltrosDisponiveisVE>(GerarChaveCache.ChaveFiltrosDisponiveisVE());
        }

        /// <summary>
        /// Cache-aside read: a hit returns the stored list as is, and a miss calls the service once
        /// and fills the list key plus one key for each vehicle.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid()
        {
            IEnumerable<VeiculoItemGrid> retorno = _cache.Carregar<IEnumerable<VeiculoItemGrid>>(GerarChaveCache.GetKeyVeiculosGridSinVeiculos());

            if (retorno == null)
            {
                retorno = _cliente.GetListaObjeto<VeiculoItemGrid>("VeiculosGenerico/Consulta/CarregarVeiculosGridSinVeiculosComPeriodico", new Dictionary<string, string>());

                // A null reply writes nothing, so the next call tries the service again.
                if (retorno != null)
                {
                    _cache.Adicionar<IEnumerable<VeiculoItemGrid>>(GerarChaveCache.GetKeyVeiculosGridSinVeiculos(), retorno);

                    // The key for each vehicle lets CarregarVeiculoPeriodicoGrid and the event
                    // handlers find a row without scanning the list.
                    foreach (var item in retorno)
                        _cache.Adicionar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(item.CodigoVeiculo), item);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Always calls the service, even when the list is cached, and refreshes both kinds of key
        /// through Atualizar. A null reply leaves the cache unchanged and is returned as null.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> RecarregarVeiculosPeriodicosGrid()
        {
            var retorno = _cliente.GetListaObjeto<VeiculoItemGrid>("VeiculosGenerico/Consulta/CarregarVeiculosGridSinVeiculosComPeriodico", new Dictionary<string, string>());

            if (retorno != null)
            {
                _cache.Atualizar<IEnumerable<VeiculoItemGrid>>(GerarChaveCache.GetKeyVeiculosGridSinVeiculos(), retorno);

                foreach (var item in retorno)
                    _cache.Atualizar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(item.CodigoVeiculo), item);
            }

            return retorno;
        }

        /// <summary>
        /// Looks the vehicle up in three steps. It first reads the vehicle's own key. Next it calls
        /// CarregarVeiculosPeriodicosGrid, which only calls the service when the list key is also
        /// missing. Last it asks the service for this one vehicle.
        /// </summary>
        public VeiculoItemGrid CarregarVeiculoPeriodicoGrid(int codigoVeiculo)
        {
            var retorno = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(codigoVeiculo));

            if (retorno == null)
            {
                CarregarVeiculosPeriodicosGrid();
                retorno = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(codigoVeiculo));

                if (retorno == null)
                {
                    Dictionary<string, string> filtros = new Dictionary<string, string>()
                    {
                        {"codigoVeiculo", codigoVeiculo.ToString()}
                    };

                    // A row fetched here is returned but not written to the cache, so a vehicle
                    // missing from the list goes back to the service on every call.
                    retorno = _cliente.GetObject<VeiculoItemGrid>("VeiculosGenerico/Consulta/CarregarVeiculoGridSinVeiculosComPeriodico", filtros);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Copies each vehicle's pending alarm count from the service summary onto its grid row and
        /// rewrites that vehicle's key.
        /// </summary>
        public void SetarAtualizacaoAlarmes()
        {
            var veiculos = CarregarVeiculosPeriodicosGrid();

            if (veiculos != null && veiculos.Any())
            {
                var alarmes = _cliente.GetListaObjeto<VeiculoAlarmeResumo>("VeiculosGenerico/Consulta/CarregarAlarmesPendentesVeiculos", new Dictionary<string, string>());

                if (alarmes != null && alarmes.Any())
                {
                    foreach (var veiculo in veiculos)
                    {
                        // Vehicles with no matching summary keep their previous count, because the
                        // count is reset only when a row is found.
                        var alarme = alarmes.FirstOrDefault(r => r.CodigoVeiculo == veiculo.CodigoVeiculo);

                        if (alarme != null)
                        {
                            // A null total is stored as 0. For example, TotalRastreamentoGeral = 4
                            // sets the counter to 4, and null sets it to 0.
                            veiculo.QuantidadeAlarmesPendentes = alarme.TotalRastreamentoGeral ?? 0;
                            _cache.Adicionar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(veiculo.CodigoVeiculo), veiculo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the same cache key as the overload with no parameters.
        /// </summary>
        public FiltrosDisponiveisVE CarregarFiltrosDisponiveisVeiculos(List<int> operacoes)
        {
            return _cache.Carregar<FiltrosDisponiveisVE>(GerarChaveCache.ChaveFiltrosDisponiveisVE());
        }

        /// <summary>
        /// Always queries the service; a non-null reply overwrites both the list key and every per-vehicle key.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> CarregarVeiculosPeriodicosGrid(bool usarCache)
        {
            var retorno = _cliente.GetListaObjeto<VeiculoItemGrid>("VeiculosGenerico/Consulta/CarregarVeiculosGridSinVeiculosComPeriodico", new Dictionary<string, string>());

            if (retorno != null)
            {
                _cache.Adicionar<IEnumerable<VeiculoItemGrid>>(GerarChaveCache.GetKeyVeiculosGridSinVeiculos(), retorno);

                foreach (VeiculoItemGrid item in retorno)
                    _cache.Adicionar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(item.CodigoVeiculo), item);
            }

            return retorno;
        }

        /// <summary>
        /// Cache-aside read of the pending alarms for each operation. A miss calls the service and
        /// stores its reply under the single operations key.
        /// </summary>
        public IEnumerable<OperacaoVeiculoAlarmePendentes> CarregarVeiculosOperacoesAlarmesPendentes()
        {
            var retorno = _cache.Carregar<IEnumerable<OperacaoVeiculoAlarmePendentes>>(GerarChaveCache.GetKeyOperacoesVeiculosAlarmesPendentes());

            if (retorno == null)
            {
                retorno = _cliente.GetListaObjeto<OperacaoVeiculoAlarmePendentes>("VeiculosGenerico/Consulta/CarregarVeiculosOperacoesAlarmesPendentes", new Dictionary<string, string>());
                _cache.Adicionar<IEnumerable<OperacaoVeiculoAlarmePendentes>>(GerarChaveCache.GetKeyOperacoesVeiculosAlarmesPendentes(), retorno);
            }
            return retorno;
        }

        /// <summary>
        /// Always calls the service and overwrites the operations key with the reply, whatever the
        /// cache held.
        /// </summary>
        public void SetarAtualizacaoOperacoesVeiculosAlarmesPendentes()
        {
            var retorno = _cliente.GetListaObjeto<OperacaoVeiculoAlarmePendentes>("VeiculosGenerico/Consulta/CarregarVeiculosOperacoesAlarmesPendentes", new Dictionary<string, string>());
            _cache.Adicionar<IEnumerable<OperacaoVeiculoAlarmePendentes>>(GerarChaveCache.GetKeyOperacoesVeiculosAlarmesPendentes(), retorno);
        }

        /// <summary>
        /// Applies a status event to the cached grid row: ignition, connection and the three sensor
        /// states.
        /// </summary>
        public void AtualizarVeiculoOrigemEventoStatus(TStatusVeiculo item)
        {
            var veiculo = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(item.CodigoVeiculo));

            // When the vehicle has no key of its own, the row is searched for in the cached list
            // instead. If neither holds the vehicle, the event is dropped.
            if (veiculo == null)
            {
                var lstVeiculos = _cache.Carregar<IEnumerable<VeiculoItemGrid>>(GerarChaveCache.GetKeyVeiculosGridSinVeiculos());
                if (lstVeiculos != null)
                    veiculo = lstVeiculos.FirstOrDefault(x => x.CodigoVeiculo == item.CodigoVeiculo);
            }

            // The fields change on the object Carregar returned, and no Adicionar or Atualizar
            // call follows.
            if (veiculo != null)
            {
                veiculo.Ignicao = item.Ignicao;
                veiculo.Conectado = item.Conectado;
                veiculo.StatusSensor1 = item.StatusSensor1;
                veiculo.StatusSensor2 = item.StatusSensor2;
                veiculo.StatusSensor3 = item.StatusSensor3;
            }
        }

        /// <summary>
        /// Applies a periodic position only when its timestamp is strictly later than the one on
        /// the row. An event with the same DataHora, or an older one, is ignored. Unlike the status
        /// handler, this one looks only at the vehicle's own key.
        /// </summary>
        public void AtualizarVeiculoOrigemEventoPeriodico(TPontoPeriodico item)
        {
            var veiculo = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(item.CodigoVeiculo));

            if (veiculo != null && veiculo.DataHora < item.DataHora)
            {
                veiculo.DataHora = item.DataHora;
                veiculo.Latitude = item.Latitude;
                veiculo.Longitude = item.Longitude;
                veiculo.Parado = item.Parado;
                veiculo.Velocidade = item.Velocidade;
                veiculo.Hodometro = (int)item.Hodometro;
                veiculo.Horimetro = item.Horimetro;
            }
        }

        /// <summary>
        /// Lowers the pending alarm counter of each cached vehicle by one for every alarm in the
        /// list. A vehicle listed twice is lowered twice, and vehicles not in the cache are
        /// skipped.
        /// </summary>
        public void AtualizarAlarmeVeiculo(IList<VeiculoAlarme> alarmes)
        {
            foreach (var alarme in alarmes)
            {
                var veiculo = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(alarme.CodigoVeiculo));
                if (veiculo != null)
                    veiculo.QuantidadeAlarmesPendentes--;
            }
        }

        #region PopUpVeiculoEvento

        /// <summary>
        /// Always calls the service for the full summary, stores a List copy under the summary key,
        /// then runs the Critico check against the service's reply.
        /// </summary>
        public void RecarregarVeiculosAlarmesResumo()
        {
            var retorno = _cliente.GetQuery<OperacaoVeiculoAlarmeResumo>("VeiculosGenerico/Consulta/CarregarVeiculosAlarmesResumoCache", null);

            if (retorno != null)
            {
                // Stored as List because the add and remove methods below load it as List and edit
                // it in place.
                _cache.Adicionar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo(), retorno.ToList());

                CarregarDescricaoAlarmeEvento(retorno);
            }
        }

        /// <summary>
        /// Cache-aside read of the summary. A miss loads it from the service, stores a List copy
        /// and syncs the Critico flags. A null reply returns an empty list and stores nothing.
        /// </summary>
        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo()
        {
            IEnumerable<OperacaoVeiculoAlarmeResumo> retorno = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
            if (retorno != null)
                return retorno;
            else
            {
                retorno = _cliente.GetQuery<OperacaoVeiculoAlarmeResumo>("VeiculosGenerico/Consulta/CarregarVeiculosAlarmesResumoCache", null);
                if (retorno != null)
                {
                    _cache.Adicionar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo(), retorno.ToList());
                    CarregarDescricaoAlarmeEvento(retorno);
                    return retorno;
                }
                else
                    return new List<OperacaoVeiculoAlarmeResumo>();
            }
        }

        /// <summary>
        /// Builds the popups for several vehicles from the cached summary alone. When the summary
        /// is not cached, the result is an empty list and the service is never called.
        /// </summary>
        public IEnumerable<PopUpVeiculo> CarregarVeiculosAlarmesResumoCodigoVeiculo(List<int> codigosVeiculo, List<int> codigoOperacao = null)
        {
            var alarmesResumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
            if (alarmesResumo != null)
            {
                // The grid rows are reduced to the fields the popup needs. A null grid counts as
                // empty, so every summary row then drops out in the join.
                var veiculos = (CarregarVeiculosPeriodicosGrid() ?? Enumerable.Empty<VeiculoItemGrid>()).Select(x => new { x.CodigoVeiculo, x.DataUltimoAlarme, x.Identificador });
                // Keeps critical rows ("T") for the requested vehicles. When codigoOperacao is
                // given, the row's operation must also be in it; null means any operation.
                var alarmesBuscarVeiculo = alarmesResumo.Where(x => (codigoOperacao == null && codigosVeiculo.Contains(x.CodigoVeiculo) && x.Critico.Equals("T")) || (codigoOperacao != null && codigosVeiculo.Contains(x.CodigoVeiculo) && x.Critico.Equals("T") && codigoOperacao.Contains(x.CodigoOperacao)));
                // The Where above is deferred and runs over the cached list, so ToList must
                // materialize it inside the lock that AdicionarVeiculoAlarmeResumo and
                // RemoverVeiculosAlarmeResumo hold while they edit the list.
                lock (_lock)
                {
                    // Each summary row yields one PopUpVeiculo carrying its group's count. For
                    // example, three rows with the same event and vehicle give three popups, each
                    // with Count 3. A joined vehicle with no last-alarm date gets the default
                    // date.
                    return alarmesBuscarVeiculo
                        .Join(veiculos, v => v.CodigoVeiculo, t => t.CodigoVeiculo, (v, t) => new { v, t })
                        .GroupBy(a => new { a.v.CodigoAlarmeEvento, a.t.CodigoVeiculo }, a => a.v)
                        .SelectMany(g => g, (g, v1) => new { g, v1 })
                        .Join(veiculos, a => a.v1.CodigoVeiculo, t1 => t1.CodigoVeiculo, (a, t1) => new PopUpVeiculo()
                        {
                            CodigoAlarmeEvento = a.g.Key.CodigoAlarmeEvento,
                            Count = a.g.Count(x => x.CodigoAlarme != 0),
                            AlertaCor = PopUpVeiculoAlerta.red.Descricao(),
                            CodigoVeiculo = a.g.Key.CodigoVeiculo,
                            DataHora = t1.DataUltimoAlarme.GetValueOrDefault(),
                            DescricaoAlarmeEvento = HelperAlarmeEvento.GetDescricao(a.g.Key.CodigoAlarmeEvento),
                            Identificador = t1.Identificador,
                            Som = HelperAlarmeEvento.GetSom(a.g.Key.CodigoAlarmeEvento).Equals("T")
                        }).ToList();
                }
            }
            else
                return new List<PopUpVeiculo>();
        }

        /// <summary>
        /// Popups for one vehicle: one for each alarm event, holding the number of critical summary
        /// rows for that event whose CodigoAlarme is nonzero. For example, rows (event 5, alarm
        /// 10), (event 5, alarm 11) and (event 8, alarm 0) give event 5 with Count 2 and event 8
        /// with Count 0.
        /// </summary>
        public IEnumerable<PopUpVeiculo> CarregarVeiculosAlarmesResumoCodigoVeiculo(int codigoVeiculo, List<int> codigoOperacao = null)
        {
            var alarmesResumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
            if (alarmesResumo != null)
            {
                // The grid row only supplies the date and Identificador. When it is null, the
                // popups carry the default DateTime and an empty Identificador.
                var veiculo = CarregarVeiculoPeriodicoGrid(codigoVeiculo);

                var alarmesBuscarVeiculo = alarmesResumo.Where(x => (codigoOperacao == null && x.CodigoVeiculo == codigoVeiculo && x.Critico.Equals("T")) || (codigoOperacao != null && x.CodigoVeiculo == codigoVeiculo && x.Critico.Equals("T") && codigoOperacao.Contains(x.CodigoOperacao)));
                lock (_lock)
                {
                    return alarmesBuscarVeiculo.GroupBy(v => new { v.CodigoAlarmeEvento }).Select(g => new PopUpVeiculo()
                    {
                        CodigoAlarmeEvento = g.Key.CodigoAlarmeEvento,
                        Count = g.Count(x => x.CodigoAlarme != 0),
                        AlertaCor = PopUpVeiculoAlerta.red.Descricao(),
                        CodigoVeiculo = codigoVeiculo,
                        DataHora = veiculo != null ? veiculo.DataUltimoAlarme.GetValueOrDefault() : default(DateTime),
                        DescricaoAlarmeEvento = HelperAlarmeEvento.GetDescricao(g.Key.CodigoAlarmeEvento),
                        Identificador = veiculo != null ? veiculo.Identificador : "",
                        Som = HelperAlarmeEvento.GetSom(g.Key.CodigoAlarmeEvento).Equals("T")
                    }).ToList();
                }
            }
            else
                return new List<PopUpVeiculo>();
        }

        /// <summary>
        /// The filter fixes one vehicle and one event, so the grouping gives at most one group. The
        /// result is null when the summary is not cached or no critical row matches.
        /// </summary>
        public PopUpVeiculo CarregarVeiculosAlarmesResumoCodigoVeiculoAlarmeEvento(int codigoVeiculo, int codigoAlarmeEvento, List<int> codigoOperacao = null)
        {
            var alarmesResumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
            if (alarmesResumo != null)
            {
                var veiculo = CarregarVeiculoPeriodicoGrid(codigoVeiculo);
                var alarmesBuscarVeiculo = alarmesResumo.Where(x => (codigoOperacao == null && x.CodigoVeiculo == codigoVeiculo && x.CodigoAlarmeEvento == codigoAlarmeEvento && x.Critico.Equals("T")) || (codigoOperacao != null && x.CodigoVeiculo == codigoVeiculo && x.CodigoAlarmeEvento == codigoAlarmeEvento && x.Critico.Equals("T") && codigoOperacao.Contains(x.CodigoOperacao)));
                lock (_lock)
                {
                    return alarmesBuscarVeiculo.GroupBy(v => new { v.CodigoAlarmeEvento }).Select(g => new PopUpVeiculo()
                    {
                        CodigoAlarmeEvento = g.Key.CodigoAlarmeEvento,
                        Count = g.Count(x => x.CodigoAlarme != 0),
                        AlertaCor = PopUpVeiculoAlerta.red.Descricao(),
                        CodigoVeiculo = codigoVeiculo,
                        DataHora = veiculo != null ? veiculo.DataUltimoAlarme.GetValueOrDefault() : default(DateTime),
                        DescricaoAlarmeEvento = HelperAlarmeEvento.GetDescricao(g.Key.CodigoAlarmeEvento),
                        Identificador = veiculo != null ? veiculo.Identificador : "",
                        Som = HelperAlarmeEvento.GetSom(g.Key.CodigoAlarmeEvento).Equals("T")
                    }).FirstOrDefault();
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Adds one alarm to the cached summary under `_lock`. When the summary is missing it is
        /// loaded first, and if it still cannot be loaded the alarm is dropped.
        /// </summary>
        public void AdicionarVeiculoAlarmeResumo(OperacaoVeiculoAlarmeResumo novosAlarme)
        {
            lock (_lock)
            {
                List<OperacaoVeiculoAlarmeResumo> alarmesResumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                if (alarmesResumo == null)
                {
                    // CarregarVeiculosAlarmesResumo may call CarregarDescricaoAlarmeEvento, which
                    // takes `_lock` again; that works because this thread already holds it.
                    CarregarVeiculosAlarmesResumo();
                    alarmesResumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                    if (alarmesResumo == null)
                        return;
                }

                AdicionarVeiculoAlarmeResumoCache(novosAlarme, alarmesResumo);
            }
        }

        /// <summary>
        /// Same as the single-item overload, with the load done once for the whole batch before
        /// each alarm is added.
        /// </summary>
        public void AdicionarVeiculoAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> novosAlarmes)
        {
            lock (_lock)
            {
                List<OperacaoVeiculoAlarmeResumo> alarmesResumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                if (alarmesResumo == null)
                {
                    CarregarVeiculosAlarmesResumo();
                    alarmesResumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                    if (alarmesResumo == null)
                        return;
                }
                foreach (OperacaoVeiculoAlarmeResumo novosAlarme in novosAlarmes)
                    AdicionarVeiculoAlarmeResumoCache(novosAlarme, alarmesResumo);
            }
        }

        /// <summary>
        /// Skips an alarm already present with the same alarm, event, operation and vehicle codes,
        /// so repeated notices never double a popup count.
        /// </summary>
        private void AdicionarVeiculoAlarmeResumoCache(OperacaoVeiculoAlarmeResumo novoAlarme, List<OperacaoVeiculoAlarmeResumo> popups)
        {
            if (!popups.Any(x => x.CodigoAlarme == novoAlarme.CodigoAlarme && x.CodigoAlarmeEvento == novoAlarme.CodigoAlarmeEvento && x.CodigoOperacao == novoAlarme.CodigoOperacao && x.CodigoVeiculo == novoAlarme.CodigoVeiculo))
            {
                popups.Add(novoAlarme);

                var veiculo = CarregarVeiculoPeriodicoGrid(novoAlarme.CodigoVeiculo);
                // The flag becomes 1 when the new alarm is critical or the vehicle already had 1,
                // and 0 otherwise. For example, a stored 0 plus a critical alarm gives 1, and a
                // stored 1 plus a non-critical alarm stays 1.
                if (veiculo != null)
                    veiculo.PossuiAlarmeCritico = novoAlarme.Critico.Equals("T") || veiculo.PossuiAlarmeCritico == 1 ? 1 : 0;
            }
        }

        /// <summary>
        /// Removes each given alarm from the cached summary under `_lock`. When the summary is not
        /// cached there is nothing to remove and the call does nothing.
        /// </summary>
        public void RemoverVeiculosAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> alarmesResumo)
        {
            lock (_lock)
            {
                List<OperacaoVeiculoAlarmeResumo> alarmesResumoCache = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                if (alarmesResumoCache != null)
                {
                    foreach (OperacaoVeiculoAlarmeResumo alarmeResumo in alarmesResumo)
                        RemoverVeiculoAlarmeResumoCache(alarmeResumo, alarmesResumoCache);
                }
            }
        }

        public void RemoverVeiculosAlarmeResumo(OperacaoVeiculoAlarmeResumo alarmesResumo)
        {
            lock (_lock)
            {
                List<OperacaoVeiculoAlarmeResumo> alarmesResumoCache = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                if (alarmesResumoCache != null)
                    RemoverVeiculoAlarmeResumoCache(alarmesResumo, alarmesResumoCache);
            }
        }

        /// <summary>
        /// Matches on the same four codes used when adding and removes every match, duplicates
        /// included.
        /// </summary>
        private void RemoverVeiculoAlarmeResumoCache(OperacaoVeiculoAlarmeResumo alarme, List<OperacaoVeiculoAlarmeResumo> popups)
        {
            // The matches are copied with ToList first, because removing from popups while
            // enumerating a Where over it would throw.
            var remover = popups.Where(x => x.CodigoAlarme == alarme.CodigoAlarme && x.CodigoAlarmeEvento == alarme.CodigoAlarmeEvento && x.CodigoOperacao == alarme.CodigoOperacao && x.CodigoVeiculo == alarme.CodigoVeiculo).ToList();
            foreach (OperacaoVeiculoAlarmeResumo r in remover)
                popups.Remove(r);
        }

        /// <summary>
        /// Goes through CarregarVeiculoPeriodicoGrid, so a vehicle missing from the cache may
        /// trigger a list reload or a fetch of that one vehicle before the date is set.
        /// </summary>
        public void AtualizarDataUltimoAlarmeVeiculo(int codigoVeiculo, DateTime dataAlarme)
        {
            var veiculo = CarregarVeiculoPeriodicoGrid(codigoVeiculo);
            if (veiculo != null)
                veiculo.DataUltimoAlarme = dataAlarme;
        }

        /// <summary>
        /// Posts the alarm codes, then moves each vehicle's last alarm date forward and recomputes
        /// its critical flag from the cached summary. The service reply is returned unchanged.
        /// </summary>
        public IEnumerable<UltimaDataAlarmeVeiculo> CarregarUltimasDatasAlarmesVeiculos(List<int> codigosAlarmes)
        {
            var retorno = _cliente.PostObject<IEnumerable<UltimaDataAlarmeVeiculo>, List<int>>("VeiculosGenerico/Consulta/CarregarUltimasDatasAlarmesVeiculos", codigosAlarmes);
            List<OperacaoVeiculoAlarmeResumo> alarmes;
            lock (_lock)
            {
                // The summary is copied under `_lock` because the parallel loop below reads it
                // without the lock while other threads may add to or remove from the cached list.
                alarmes = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                if (alarmes != null)
                    alarmes = alarmes.ToList();
            }
            if (retorno != null)
            {
                // Vehicles are updated in parallel, and they read a copy of the cached summary
                // taken under _lock.
                retorno.AsParallel().ForAll(u =>
                {
                    var veiculo = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(u.CodigoVeiculo));
                    // A date is written only when the vehicle has none or the new one is later.
                    // For example, a stored 10:00 with UltimaAtualizacao 10:05 updates, and with
                    // 09:55 it is skipped.
                    if (veiculo != null && (veiculo.DataUltimoAlarme == null || veiculo.DataUltimoAlarme.Value < u.UltimaAtualizacao))
                    {
                        int possuiAlarmeCritico = alarmes != null ? alarmes.Count(v => v.CodigoVeiculo == veiculo.Codigo && v.Critico.Equals("T")) : 0;
                        veiculo.DataUltimoAlarme = u.UltimaAtualizacao;
                        // Without a cached summary the date still moves forward, but
                        // PossuiAlarmeCritico keeps its old value instead of falling to 0.
                        if (alarmes != null)
                            veiculo.PossuiAlarmeCritico = possuiAlarmeCritico > 0 ? 1 : 0;
                    }
                });
            }
            return retorno;
        }

        /// <summary>
        /// Returns the counter held on the cached grid row, or 0 when the vehicle is not cached.
        /// The service is not called.
        /// </summary>
        public int CarregarQuantidadeAlarmesPendentesPorVeiculo(int codigoVeiculo, List<int> operacoes)
        {
            var quantidadeAlarme = 0;
            var veiculo = _cache.Carregar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(codigoVeiculo));
            if (veiculo != null)
                quantidadeAlarme = veiculo.QuantidadeAlarmesPendentes;

            return quantidadeAlarme;
        }
        #endregion

        /// <summary>
        /// Replaces the static HelperAlarmeEvento.AlarmeEvento dictionary with a fresh copy from
        /// the service. For each event the old dictionary knew, it rewrites the Critico value on
        /// the summary rows when the new criticality differs.
        /// </summary>
        public void CarregarDescricaoAlarmeEvento(IEnumerable<OperacaoVeiculoAlarmeResumo> resumo = null)
        {
            lock (_lock)
            {
                // With no argument the summary comes from CarregarVeiculosAlarmesResumo. On a
                // cache miss that method calls back here with the rows it fetched, which stops the
                // recursion.
                if (resumo == null)
                    resumo = CarregarVeiculosAlarmesResumo();

                var oldAlarmeEvento = HelperAlarmeEvento.AlarmeEvento;
                HelperAlarmeEvento.AlarmeEvento = _cliente.GetObject<Dictionary<int, AlarmeEventoCache>>("VeiculosGenerico/Consulta/CarregarDescricaoAlarmeEvento", null);

                // On the first load there is no old dictionary to compare with, so only the new
                // one is stored. Events present only in the new dictionary are never compared.
                if (oldAlarmeEvento != null)
                {
                    foreach (var item in oldAlarmeEvento)
                    {
                        var critico = HelperAlarmeEvento.GetCritico(item.Key);

                        // For example, if event 7 was "F" and is now "T", its rows become "T" and
                        // start to appear in the popup queries that filter on Critico "T".
                        if (item.Value.Critico != critico)
                        {
                            var remover = resumo.Where(x => x.CodigoAlarmeEvento == item.Key);
                            remover.AsParallel().ForAll(x => { x.Critico = critico; });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Under `_lock`, copies the newest position of a real-time command status onto the
        /// vehicle's grid row and rewrites its key. Any exception, including one from a null
        /// Posicoes, is logged and swallowed.
        /// </summary>
        public void SetarAtualizacaoStatusComandosTempoReal(TStatusComandoTempoReal statusComandosTempoReal)
        {
            lock (_lock)
            {
                try
                {
                    var veiculos = CarregarVeiculosPeriodicosGrid();
                    if (veiculos != null && veiculos.Any())
                    {
                        var veiculo = veiculos.FirstOrDefault(r => r.CodigoVeiculo.Equals(statusComandosTempoReal.CodigoVeiculo));

                        if (veiculo != null)
                        {
                            // The newest position is taken by DataHora and applied without
                            // comparing it to the row's current DataHora, unlike
                            // AtualizarVeiculoOrigemEventoPeriodico.
                            var posicao = statusComandosTempoReal.Posicoes.OrderByDescending(r => r.DataHora).FirstOrDefault();

                            if (posicao != null)
                            {
                                veiculo.Velocidade = posicao.Velocidade;
                                veiculo.DataHora = posicao.DataHora;
                                veiculo.Latitude = posicao.Lat;
                                veiculo.Longitude = posicao.Lon;

                                _cache.Adicionar<VeiculoItemGrid>(GerarChaveCache.GetKeyVeiculosGridSinVeiculo(veiculo.CodigoVeiculo), veiculo);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        #region Consultas ao servidor de dados

        /// <summary>
        /// The methods in this region forward to `_servico` unchanged, except the ones that build
        /// their own client call or combine several history queries.
        /// </summary>
        public IEnumerable<VeiculoItemGrid> PopularMotorista(ICollection<VeiculoItemGrid> veiculos)
        {
            return _servico.PopularMotorista(veiculos);
        }

        /// <summary>
        /// O último filtro gravado do usuário; nulo quando ele não tem filtro.
        /// </summary>
        public FiltroUsuarioVeiculo CarregarFiltroUsuarioVeiculo(int codigoUsuario)
        {
            return _servico.CarregarFiltroUsuarioVeiculo(codigoUsuario);
        }

        /// <summary>
        /// Calls the client directly instead of `_servico`. A null reply becomes an empty list, so
        /// callers never receive null.
        /// </summary>
        public IList<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetria(int codigoVeiculo, DateTime dtAte, int diasAnteriores, List<string> alarmesSelecionados)
        {
            // The "u" format writes dtAte as is with a trailing Z; there is no ToUniversalTime
            // here, unlike CarregarHistoricoAdicional.
            var parametros = new Dictionary<string, string>
            {
                ["codigoVeiculo"] = codigoVeiculo.ToString(),
                ["dtAte"] = string.Format("{0:u}", dtAte),
                ["diasAnteriores"] = diasAnteriores.ToString()
            };
            AdicionarLista(parametros, "alarmes", alarmesSelecionados);

            var alarmes = _cliente.GetListaObjeto<VeiculoATelemetriaMotorista>("VeiculosGenerico/Consulta/CarregarVeiculosAlarmesTelemetriaPorParametro", parametros);
            return alarmes != null ? alarmes.ToList() : new List<VeiculoATelemetriaMotorista>();
        }

        public VeiculoATelemetriaMotorista CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(int codigoAlarme)
        {
            return _servico.CarregarVeiculosAlarmesTelemetriaPorCodigoAlarme(codigoAlarme);
        }

        /// <summary>
        /// As operações vão juntas separadas por ";" e a data em UTC; sem data (ou sem direção) o
        /// servidor não filtra por data.
        /// </summary>
        public IEnumerable<VeiculoATelemetriaMotorista> CarregarVeiculosAlarmesTelemetriaComFiltros(int codigoVeiculo, List<int> codigosOperacoes, List<string> alarmesSelecionados, List<string> status, DateTime? dataHora, bool? maiorQue, int first, int skip)
        {
            return _servico.CarregarVeiculosAlarmesTelemetriaComFiltros(codigoVeiculo, codigosOperacoes, alarmesSelecionados, status, dataHora, maiorQue, first, skip);
        }

        public IEnumerable<VeiculoAlarmeResumo> CarregarAlarmesResumoPorOperacoes(string operacoes)
        {
            return _servico.CarregarAlarmesResumoPorOperacoes(operacoes);
        }

        public VeiculoAlarme CarregarAlarmePlotagem(int codigoAlarme)
        {
            return _servico.CarregarAlarmePlotagem(codigoAlarme);
        }

        public VeiculoAlarme CarregarAlarmePorCodigoDetalhes(int codigoAlarme)
        {
            return _servico.CarregarAlarmePorCodigoDetalhes(codigoAlarme);
        }

        public ListaJustificativas CarregarPorCodigoVinculacaoJustificativaRegraOrigem(string regraOrigem, int codigoEmpresa)
        {
            return _servico.CarregarPorCodigoVinculacaoJustificativaRegraOrigem(regraOrigem, codigoEmpresa);
        }

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigo)
        {
            return _servico.CarregarTiposVeiculosPorCodigo(codigo);
        }

        public TipoVeiculo CarregarTipoVeiculosPorCodigoVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarTipoVeiculosPorCodigoVeiculo(codigoVeiculo);
        }

        /// <summary>
        /// Fetches history next to dataBusca through the client. The date is converted to UTC
        /// before the "u" format, the search condition is sent as the enum's integer, and a null
        /// reply becomes an empty list.
        /// </summary>
        public IEnumerable<HistoricoPonto> CarregarHistoricoAdicional(int codigoVeiculo, DateTime dataBusca, CondicaoBuscaHistorico condicaoBuscaHistorico, int quantidade)
        {
            var parametros = new Dictionary<string, string>
            {
                ["codigoVeiculo"] = codigoVeiculo.ToString(),
                ["dataBusca"] = string.Format("{0:u}", dataBusca.ToUniversalTime()),
                ["condicaoBuscaHistorico"] = ((int)condicaoBuscaHistorico).ToString(),
                ["quantidade"] = quantidade.ToString()
            };
            var historico = _cliente.GetListaObjeto<RastreamentoHistorico>("VeiculosGenerico/Consulta/CarregarHistoricoAdicional", parametros);

            return historico != null ? historico.MapearListaPara<HistoricoPonto>().ToList() : new List<HistoricoPonto>();
        }

        public IEnumerable<HistoricoPonto> CarregarUltimosHistoricosPorQuantidade(int codigoVeiculo, int quantidade)
        {
            return _servico.CarregarUltimosHistoricosPorQuantidade(codigoVeiculo, quantidade);
        }

        /// <summary>
        /// Orders the merged points by DataHoraGMT, while the overload with extraTempo orders by
        /// DataHora.
        /// </summary>
        public List<HistoricoPonto> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return ConsultarHistoricos(codigoVeiculo, dataInicio, dataFim).MapearListaPara<HistoricoPonto>().OrderBy(h => h.DataHoraGMT).ToList();
        }

        /// <summary>
        /// O histórico da janela, mais o trecho anterior ao primeiro ponto (desde 15 minutos antes do
        /// registro inferior) quando os pontos cobrem menos de 70% da janela, mais extraTempo depois
        /// do último ponto quando o veículo estava parado nele.
        /// </summary>
        public List<HistoricoPonto> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim, TimeSpan extraTempo, DateTime referencia)
        {
            var historico = ConsultarHistoricos(codigoVeiculo, dataHoraInicio, dataHoraFim);
            var retorno = historico.MapearListaPara<HistoricoPonto>().ToList();

            var primeiro = historico.FirstOrDefault();
            var ultimo = historico.LastOrDefault();

            // An empty window returns an empty list with no extra queries. A nonempty one has a
            // first point as well, so primeiro is set.
            if (ultimo != null)
            {
                // Compares the span the points cover with the requested window. For example, a
                // window from 10:00 to 11:00 with points from 10:40 to 11:00 covers 20/60 ≈ 0.33,
                // which is below 0.7, so the earlier stretch is fetched.
                if ((ultimo.DataHora.Value - primeiro.DataHora.Value).TotalMilliseconds / (dataHoraFim - dataHoraInicio).TotalMilliseconds < 0.7)
                {
                    var parametros = new Dictionary<string, string>
                    {
                        ["dataMaxima"] = string.Format("{0:u}", primeiro.DataHora.Value.ToUniversalTime()),
                        ["codigoVeiculo"] = codigoVeiculo.ToString()
                    };
                    // The service gives the date of a record before the first point. The added
                    // range runs from 15 minutes before that date to one second before the first
                    // point, so the first point is not fetched twice.
                    var dataInferior = _cliente.GetObject<DateTime>("VeiculosGenerico/Consulta/CarregarRastreamentosHistoricosDataInferior", parametros);

                    retorno.AddRange(ConsultarHistoricos(codigoVeiculo, dataInferior.AddMinutes(-15), primeiro.DataHora.Value.AddSeconds(-1)).MapearListaPara<HistoricoPonto>());
                }

                // One second is added to the last point's time so that point is not repeated; the
                // extra range then runs for extraTempo.
                if ("T".Equals(ultimo.Parado))
                {
                    var inicioExtra = ultimo.DataHora.Value.AddSeconds(1);
                    retorno.AddRange(ConsultarHistoricos(codigoVeiculo, inicioExtra, inicioExtra.Add(extraTempo)).MapearListaPara<HistoricoPonto>());
                }
            }

            // The extra ranges were appended after the window's points, so the final sort by
            // DataHora puts everything back in time order.
            return retorno.OrderBy(h => h.DataHora).ToList();
        }

        public Referencias CarregarReferenciasPorCodigoOperacao(int codigoOperacao)
        {
            return _servico.CarregarReferenciasPorCodigoOperacao(codigoOperacao);
        }

        public TipoReferenciaForma CarregarTipoReferenciaFormaPorCodigoDoTipo(int codigoTipoReferencia, TipoReferencia tipoReferencia)
        {
            return _servico.CarregarTipoReferenciaFormaPorCodigoDoTipo(codigoTipoReferencia, tipoReferencia);
        }

        public Sensores CarregarSensoresPorEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarSensoresPorEmpresa(codigoEmpresa);
        }

        public List<VeiculoManutencao> CarregarManutencaoVeiculo(List<int> codigosVeiculos)
        {
            return _servico.CarregarManutencaoVeiculo(codigosVeiculos);
        }

        public IEnumerable<Setor> CarregarSetores(string valor, int codigoUsuario)
        {
            return _servico.CarregarSetores(valor, codigoUsuario);
        }

        public IEnumerable<Setor> CarregarSetoresUsuario(int codigoUsuario)
        {
            return _servico.CarregarSetoresUsuario(codigoUsuario);
        }

        public string CarregarSetorVeiculo(int veiculoid)
        {
            return _servico.CarregarSetorVeiculo(veiculoid);
        }

        public IEnumerable<SetorArea> CarregarAreasSetor(int codigoSetor)
        {
            return _servico.CarregarAreasSetor(codigoSetor);
        }

        public IEnumerable<MacroSetorCoordenada> CarregarCoordenadasMacroSetor(int codigoMacroSetor)
        {
            return _servico.CarregarCoordenadasMacroSetor(codigoMacroSetor);
        }

        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            return _servico.CarregarMacroSetores(codigoEmpresa);
        }

        public IEnumerable<ReferenciaForma> ConsultaReferencias(string valor, int codigoEmpresa)
        {
            return _servico.ConsultaReferencias(valor, codigoEmpresa);
        }

        /// <summary>
        /// Monta a consulta de passagem do círculo e a envia como a outra sobrecarga.
        /// </summary>
        public IEnumerable<Passagens> CarregarPassagens(DateTime dataInicio, DateTime dataFim, int codigoUsuario, double lat, double lng, double raio)
        {
            return CarregarPassagens(new ConsultaPassagem
            {
                DataInicio = dataInicio,
                DataFim = dataFim,
                CodigoUsuario = codigoUsuario,
                Latitude = lat,
                Longitude = lng,
                Raio = raio
            });
        }

        public IEnumerable<Passagens> CarregarPassagens(ConsultaPassagem consultaPassagem)
        {
            return _servico.CarregarPassagens(consultaPassagem);
        }

        public DetalhesPassagem CarregarDetalhesPassagens(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarDetalhesPassagens(codigoVeiculo, dataInicio, dataFim);
        }

        public PermissoesControlePassagem CarregarPermissoesControlePassagemTipoUsuario(int codigoTipoUsuario)
        {
            return _servico.CarregarPermissoesControlePassagemTipoUsuario(codigoTipoUsuario);
        }

        /// <summary>
        /// Setores do usuário (com áreas e coordenadas, do serviço de setores) cujas áreas contêm o
        /// ponto.
        /// </summary>
        public List<Setor> CarregarSetoresPorPonto(double latitude, double longitude, int codigoUsuario)
        {
            return _servico.CarregarSetoresPorPonto(latitude, longitude, codigoUsuario);
        }

        public IEnumerable<HistoricoTrena> CarregarDadosTrena(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return _servico.CarregarDadosTrena(codigoVeiculo, dataInicio, dataFim);
        }

        #endregion

        #region Métodos privados

        /// <summary>
        /// Every history query in this class goes through here: a specification for the vehicle and
        /// date range, sent with ordering by DataHoraGMT. A null reply becomes an empty list.
        /// </summary>
        private List<RastreamentoHistorico> ConsultarHistoricos(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            var especificacao = VeiculosGenericoEspecificacao.CarregarHistoricoPorData(codigoVeiculo, dataInicio, dataFim).Satisfeita();
            var historico = _cliente.GetQuery<RastreamentoHistorico>("VeiculosGenerico/Consulta/CarregarRastreamentosHistoricos", especificacao, h => h.DataHoraGMT, true);

            return historico != null ? historico.ToList() : new List<RastreamentoHistorico>();
        }

        /// <summary>
        /// Cada valor vai numa chave indexada, nome[0], nome[1]..., como o Web API lê uma lista.
        /// </summary>
        private static void AdicionarLista(Dictionary<string, string> parametros, string nome, List<string> valores)
        {
            // A null list adds no parameters, so the server receives no alarm filter.
            if (valores == null)
                return;

            // The indexer overwrites any key already present. For example, "alarmes" with ["A",
            // "B"] adds alarmes[0]=A and alarmes[1]=B.
            for (int i = 0; i < valores.Count; i++)
                parametros[string.Format("{0}[{1}]", nome, i)] = valores[i];
        }

        #endregion
    }
}
