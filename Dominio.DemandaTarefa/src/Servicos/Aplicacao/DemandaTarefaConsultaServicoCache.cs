/*
 * Serves demand and task queries in three ways. The MacroSetor, Regiao, Setor and Bairro tables
 * are read from a shared cache keyed per company and filled from the client on a miss. Other
 * lookups and the detail queries go to the client on every call, and a long list of queries is
 * handed unchanged to an inner query service given to the constructor. AtualizarCacheDemandaTarefa
 * walks the company list and overwrites the four table caches, and the access-control methods
 * narrow those tables using a user's NivelAcessoBairro rows. The cache and the client are the
 * state the methods share, and Dispose releases the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Dominio.DemandaTarefa.Contratos.Aplicacao;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.DemandaTarefa.Especificacao;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;

namespace Dominio.DemandaTarefa.Servicos.Aplicacao
{
    /// <summary>
    /// Its methods fall into three groups: those that work on _cache, those that call _cliente
    /// directly, and those that pass through to _servico.
    /// </summary>
    public class DemandaTarefaConsultaServicoCache : IDemandaTarefaConsultaServico, IDisposable, IProviderServico
    {
        /// <summary>
        /// Holds one Dictionary per table and company, under keys from GerarChaveCache, with each
        /// entry keyed by CodigoGrupo; the same keys are read by the Carregar...EmCache methods and
        /// written by AtualizarCacheDemandaTarefa.
        /// </summary>
        private readonly ICache _cache;
        /// <summary>
        /// Every direct service request in this class goes through this client, and Dispose
        /// releases it, so no method should be called after disposal.
        /// </summary>
        private readonly IClienteGenerico _cliente;
        /// <summary>
        /// Set only by the three-argument constructor and read only by the pass-through region at
        /// the end of the class.
        /// </summary>
        private readonly IDemandaTarefaConsultaServico _servico;

        /// <summary>
        /// Leaves _servico null, so an instance built this way can only answer the methods that use
        /// _cliente and _cache; any pass-through method would throw NullReferenceException.
        /// </summary>
        public DemandaTarefaConsultaServicoCache(ICache cache, IClienteGenerico cliente) {
            _cache = cache;
            _cliente = cliente;

            // These maps are registered on the static AutoMapper configuration each time an
            // instance is built.
            Mapper.CreateMap<Demanda, DetalheDemanda>();
            Mapper.CreateMap<TarefaApontamento, DetalheTarefa>();
        }

        /// <summary>
        /// As consultas que não guardam nada em cache vão ao serviço de aplicação que criou este cache.
        /// </summary>
        public DemandaTarefaConsultaServicoCache(ICache cache, IClienteGenerico cliente, IDemandaTarefaConsultaServico servico)
            : this(cache, cliente)
        {
            // The cache and client are assigned first by the chained constructor, so all three
            // fields are set once this line runs.
            _servico = servico;
        }

        /// <summary>
        /// SuppressFinalize follows the release, so the finalizer no longer runs once the client
        /// has been disposed here.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed client is released, and only when called from Dispose; the finalizer
        /// path touches no managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                if (_cliente != null)
                    _cliente.Dispose();
            }
        }

        /// <summary>
        /// Passes false, so the finalizer path leaves _cliente untouched because that object may
        /// already have been finalized itself.
        /// </summary>
        ~DemandaTarefaConsultaServicoCache() {
            Dispose(false);
        }

        /// <summary>
        /// Builds the demand detail in four steps: one client request, a flattening of the photos,
        /// a second request for the unit table used to fill descriptions, and the clearing of the
        /// source records. It assumes the reply, its ApontamentoDemandas, each FotoDemandas and
        /// ApontamentosObs are all non-null, since each one is enumerated or dereferenced without a
        /// check.
        /// </summary>
        public DetalheDemanda CarregarDetalheDemanda(int codigoDemanda) {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string>
            {
                {"codigoDemanda", codigoDemanda.ToString()}
            };

            // The demand code is the only query parameter; the company code used later comes from
            // this reply, not from the caller.
            DetalheDemanda detalheDemanda = _cliente.GetObject<DetalheDemanda>("DemandaTarefa/Consulta/CarregarDetalheDemanda", parametrosQuery);

            // Filled in record order and sorted only at the end. OrderBy is stable, so photos that
            // share a Data keep the order of their records.
            var galeria = new List<ApontamentoDemandaFoto>();

            // Flattens the photos of every task record into one gallery, copying status fields
            // from the owning record onto each photo.
            foreach (DemandaApontamento apontamentoDemanda in detalheDemanda.ApontamentoDemandas)
            {
                foreach (DemandaApontamentoFoto foto in apontamentoDemanda.FotoDemandas)
                {
                    // Example: record A (Status 2) has photos dated day 3 and day 1, and record B
                    // (Status 5) has one dated day 2. The gallery reads day 1 (Status 2), day 2
                    // (Status 5), day 3 (Status 2), with each photo carrying its own record's
                    // status and CodigoDemanda.
                    galeria.Add(new ApontamentoDemandaFoto
                    {
                        Codigo = foto.Codigo,
                        CodigoDemanda = apontamentoDemanda.CodigoDemanda,
                        Status = apontamentoDemanda.Status,
                        Data = foto.Data,
                        Url = foto.Url,
                        NomeStatus = apontamentoDemanda.NomeStatus
                    });
                }
            }

            // Fetched on every call; this lookup is not cached despite its name.
            var medidas = CarregarUnidadesMedidaEmCache(detalheDemanda.CodigoEmpresa);

            // ToList copies the sequence so ForEach can run; the elements are the same objects, so
            // the assignment reaches the returned detail.
            detalheDemanda.ApontamentosObs.ToList().ForEach(x => {
                // Observations without a unit keep whatever DescricaoMedida they already had. With
                // a unit, e.g. UnidadeMedida 4, the Descricao of the medida whose CodigoGrupo is 4
                // is copied. No match sets null through ?., and two medidas with code 4 make
                // SingleOrDefault throw InvalidOperationException.
                if (x.UnidadeMedida.HasValue)
                    x.DescricaoMedida = medidas.SingleOrDefault(m => m.CodigoGrupo == x.UnidadeMedida)?.Descricao;
            });

            // The gallery is ordered by photo date across all records, not grouped per record.
            detalheDemanda.ApontamentoDemandaFoto = galeria.OrderBy(x => x.Data);

            // Cleared after its photos were copied into the gallery, so callers receive them only
            // through ApontamentoDemandaFoto.
            detalheDemanda.ApontamentoDemandas = null;

            // The returned object still holds the deferred OrderBy. Each enumeration of
            // ApontamentoDemandaFoto sorts the captured galeria list again.
            return detalheDemanda;
        }

        /// <summary>
        /// Read-through cache for MacroSetor. Example for company 3: the first call misses, queries
        /// the client, stores a dictionary keyed by CodigoGrupo and returns the reply. A second
        /// call for company 3 finds the dictionary and makes no request.
        /// </summary>
        public IEnumerable<MacroSetor> CarregarMacroSetoresEmCache(int codigoEmpresa) {
            // A null result from Carregar is treated as a miss; the same key expression is rebuilt
            // below for the write, so both must stay in step.
            Dictionary<int,MacroSetor> listaMacroSetores = _cache.Carregar<Dictionary<int, MacroSetor>>(GerarChaveCache.GetChaveMacroSetoresCodigoGrupo(codigoEmpresa));

            // A cache miss is the only path that reaches the service; a hit never refreshes, and
            // AtualizarCacheDemandaTarefa is what overwrites these entries.
            if (listaMacroSetores == null)
            {
                // The only query parameter is the company code, which is also part of the cache
                // key, so each company gets its own cached table.
                Dictionary<string, string> parametrosQuery = new Dictionary<string, string> {{"codigoEmpresa", codigoEmpresa.ToString()}};

                // A reply of zero items is not null, so an empty dictionary is cached and later
                // calls return an empty list without querying again.
                IEnumerable<MacroSetor> consulta = _cliente.GetListaObjeto<MacroSetor>("DemandaTarefa/Consulta/CarregarMacroSetores", parametrosQuery);

                if (consulta == null)
                {
                    // A null reply is not cached, so the next call queries the service again
                    // instead of reusing an empty result.
                    return new List<MacroSetor>();
                }

                // ToDictionary throws on a repeated CodigoGrupo, so a service reply with duplicate
                // codes fails here after the query succeeded and nothing is cached.
                _cache.Adicionar(GerarChaveCache.GetChaveMacroSetoresCodigoGrupo(codigoEmpresa), consulta.ToDictionary(c => c.CodigoGrupo, d => d));

                // The first call returns the service sequence as received; later calls return the
                // cached dictionary's values, whose order is not guaranteed to match.
                return consulta;
            }

            // A new list is built on each hit, so adding or removing items in it leaves the cached
            // dictionary's entries unchanged.
            return listaMacroSetores.Values.ToList();
        }

        /// <summary>
        /// Same read-through pattern as the MacroSetor table, with the Regiao key and route. A null
        /// reply returns an empty list uncached, and duplicate CodigoGrupo values throw before
        /// anything is stored.
        /// </summary>
        public IEnumerable<Regiao> CarregarRegioesEmCache(int codigoEmpresa)
        {
            Dictionary<int, Regiao> listaRegioes = _cache.Carregar<Dictionary<int, Regiao>>(GerarChaveCache.GetChaveRegioesCodigoGrupo(codigoEmpresa));

            if (listaRegioes == null)
            {
                Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

                IEnumerable<Regiao> consulta = _cliente.GetListaObjeto<Regiao>("DemandaTarefa/Consulta/CarregarRegioes", parametrosQuery);

                if (consulta == null)
                {
                    return new List<Regiao>();
                }

                // The entry written here is also the one replaced by AtualizarCacheDemandaTarefa
                // and read by CarregarVinculacao_MacroSetor_Regiao.
                _cache.Adicionar(GerarChaveCache.GetChaveRegioesCodigoGrupo(codigoEmpresa), consulta.ToDictionary(c => c.CodigoGrupo, d => d));

                return consulta;
            }

            return listaRegioes.Values.ToList();
        }

        /// <summary>
        /// Same read-through pattern for Setor. Its cached table is the one narrowed by
        /// CarregarVinculacao_Regiao_Setor.
        /// </summary>
        public IEnumerable<Setor> CarregarSetoresEmCache(int codigoEmpresa)
        {
            Dictionary<int, Setor> listaSetores = _cache.Carregar<Dictionary<int, Setor>>(GerarChaveCache.GetChaveSetoresCodigoGrupo(codigoEmpresa));

            if (listaSetores == null)
            {
                Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

                IEnumerable<Setor> consulta = _cliente.GetListaObjeto<Setor>("DemandaTarefa/Consulta/CarregarSetores", parametrosQuery);

                if (consulta == null)
                {
                    return new List<Setor>();
                }

                // The dictionary is keyed by CodigoGrupo, so later lookups return values in
                // dictionary order rather than in the service's reply order.
                _cache.Adicionar(GerarChaveCache.GetChaveSetoresCodigoGrupo(codigoEmpresa), consulta.ToDictionary(c => c.CodigoGrupo, d => d));

                return consulta;
            }

            return listaSetores.Values.ToList();
        }

        /// <summary>
        /// Same read-through pattern for Bairro. Its cached table is the one narrowed by
        /// CarregarVinculacao_Setor_Bairro.
        /// </summary>
        public IEnumerable<Bairro> CarregarBairrosEmCache(int codigoEmpresa)
        {
            Dictionary<int, Bairro> listaBairros = _cache.Carregar<Dictionary<int, Bairro>>(GerarChaveCache.GetChaveBairrosCodigoGrupo(codigoEmpresa));

            if (listaBairros == null)
            {
                Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

                IEnumerable<Bairro> consulta = _cliente.GetListaObjeto<Bairro>("DemandaTarefa/Consulta/CarregarBairros", parametrosQuery);

                if (consulta == null)
                {
                    return new List<Bairro>();
                }

                // Writing happens before returning, so a failure inside ToDictionary leaves no
                // entry and the next call queries again.
                _cache.Adicionar(GerarChaveCache.GetChaveBairrosCodigoGrupo(codigoEmpresa), consulta.ToDictionary(c => c.CodigoGrupo, d => d));

                return consulta;
            }

        return listaBairros.Values.ToList();
        }

        /// <summary>
        /// Unlike the area tables, this and the lookups below always query the service and store
        /// nothing in _cache.
        /// </summary>
        public IEnumerable<Fiscal> CarregarFiscaisEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string>{{"codigoEmpresa", codigoEmpresa.ToString()}};

            // The client's reply is returned as received. If it is null, callers get null here,
            // whereas the four cached tables substitute an empty list.
            return _cliente.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarFiscaisEmCache", parametrosQuery);
        }

        public IEnumerable<Equipe> CarregarEquipesEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            // Same uncached request for Equipe, returned as received.
            return _cliente.GetListaObjeto<Equipe>("DemandaTarefa/Consulta/CarregarEquipesEmCache", parametrosQuery);
        }
        public IEnumerable<TipoServico> CarregarTiposServicosEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            // Same uncached request for TipoServico, returned as received.
            return _cliente.GetListaObjeto<TipoServico>("DemandaTarefa/Consulta/CarregarTiposServicosEmCache", parametrosQuery);
        }

        public IEnumerable<Medidas> CarregarUnidadesMedidaEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            // CarregarDetalheDemanda calls this on every demand detail, so each detail costs a
            // second request to the client.
            return _cliente.GetListaObjeto<Medidas>("DemandaTarefa/Consulta/CarregarUnidadesMedidaEmCache", parametrosQuery);
        }

        public IEnumerable<SubTipoServico> CarregarSubTiposServicosEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            // Same uncached request for SubTipoServico, returned as received.
            return _cliente.GetListaObjeto<SubTipoServico>("DemandaTarefa/Consulta/CarregarSubTiposServicosEmCache", parametrosQuery);
        }

        public IEnumerable<TipoFiscal> CarregarTiposFiscaisEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            // Same uncached request for TipoFiscal, returned as received.
            return _cliente.GetListaObjeto<TipoFiscal>("DemandaTarefa/Consulta/CarregarTiposFiscaisEmCache", parametrosQuery);
        }

        /// <summary>
        /// Unlike the demand detail, the task detail is returned exactly as the client produced it,
        /// with no reshaping or extra requests.
        /// </summary>
        public DetalheTarefa CarregarDetalheTarefa(int codigoApontamento, int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string>
            {
                {"codigoApontamento", codigoApontamento.ToString()},
                {"codigoEmpresa", codigoEmpresa.ToString()}
            };

            return _cliente.GetObject<DetalheTarefa>("DemandaTarefa/Consulta/CarregarDetalheTarefa", parametrosQuery);
        }

        /// <summary>
        /// Rewrites the four area caches for each company that reports a configuration. A table
        /// whose reply is null keeps its previous cached entry instead of being cleared.
        /// </summary>
        public void AtualizarCacheDemandaTarefa()
        {
            // The company list is enumerated directly, so a null reply here throws before any
            // cache entry is touched.
            var empresas = CarregarEmpresas();

            // There is no try/catch inside the loop. An exception for one company, such as
            // duplicate CodigoGrupo values in ToDictionary, stops the remaining companies, while
            // companies already processed keep their new entries. Example: with companies 1 and 2,
            // where only 1 is configured, the run makes 1 + 2 + 4 = 7 requests.
            foreach (var empresa in empresas)
            {
                // One service round trip per company before any table is fetched; companies
                // without configuration are skipped entirely.
                var temConfiguracao = TemConfiguracaoEmpresa(empresa.Codigo);

                if (temConfiguracao)
                {
                    var parametrosQuery = new Dictionary<string, string>
                    {
                        { "codigoEmpresa", empresa.Codigo.ToString()}
                    };

                    // The same query dictionary is reused for all four tables of this company.
                    var macrosetor = _cliente.GetListaObjeto<MacroSetor>("DemandaTarefa/Consulta/CarregarMacroSetores", parametrosQuery);

                    // Each table is written as soon as its reply arrives, so a later failure for
                    // the same company can leave it with some tables refreshed and others stale.
                    if (macrosetor != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveMacroSetoresCodigoGrupo(empresa.Codigo), macrosetor.ToDictionary(c => c.CodigoGrupo, d => d));

                    var regioes = _cliente.GetListaObjeto<Regiao>("DemandaTarefa/Consulta/CarregarRegioes", parametrosQuery);

                    if (regioes != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveRegioesCodigoGrupo(empresa.Codigo), regioes.ToDictionary(c => c.CodigoGrupo, d => d));

                    var setores = _cliente.GetListaObjeto<Setor>("DemandaTarefa/Consulta/CarregarSetores", parametrosQuery);

                    if (setores != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveSetoresCodigoGrupo(empresa.Codigo), setores.ToDictionary(c => c.CodigoGrupo, d => d));

                    var bairros = _cliente.GetListaObjeto<Bairro>("DemandaTarefa/Consulta/CarregarBairros", parametrosQuery);

                    if (bairros != null)
                        _cache.Adicionar(GerarChaveCache.GetChaveBairrosCodigoGrupo(empresa.Codigo), bairros.ToDictionary(c => c.CodigoGrupo, d => d));
                }
            }
        }

        /// <summary>
        /// The client's boolean reply is used directly as the decision to refresh that company's
        /// tables.
        /// </summary>
        private bool TemConfiguracaoEmpresa(int codigoEmpresa)
        {
            var parametrosQuery = new Dictionary<string, string>
            {
                { "codigoEmpresa", codigoEmpresa.ToString()}
            };

            return _cliente.GetObject<bool>("DemandaTarefa/Consulta/TemConfiguracaoEmpresa", parametrosQuery);
        }

        /// <summary>
        /// Passes no query parameters; the whole company list comes from one call.
        /// </summary>
        private IEnumerable<Empresa> CarregarEmpresas() { return _cliente.GetListaObjeto<Empresa>("DemandaTarefa/Consulta/CarregarEmpresas", null); }

        // INÍCIO - Controle de ACESSO

        /// <summary>
        /// VINCULO MACROSETOR X REGIÃO
        /// </summary>
        public IEnumerable<Regiao> CarregarVinculacao_MacroSetor_Regiao(IEnumerable<NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai)
        {

            // The table may come from the cache or, on a miss, straight from the service, so this
            // call can itself cause a request.
            IEnumerable<Regiao> listaRegiao = CarregarRegioesEmCache(codigoEmpresa);

            // Distinct and the lazy Where below are not materialised: each region test re-runs
            // this filter over the access list, and the result re-evaluates if enumerated twice.
            // An empty access list, or none under this macro-sector, yields no regions.
            IEnumerable<int> lista_ = lista.Where(x => x.CodigoMacroSetor == codigoGrupoPai).Select(x => x.CodigoRegiao).Distinct();

            // Only regions whose CodigoGrupo appears among the caller's access rows under
            // codigoGrupoPai survive; e.g. rows (macro 1, region 5), (macro 1, region 5), (macro
            // 2, region 7) with parent 1 keep only region 5.
            return listaRegiao.Where(x => lista_.Contains(x.CodigoGrupo));

        }

        /// <summary>
        /// Carrega grupo Setor cruzado
        /// </summary>
        public IEnumerable<Setor> CarregarVinculacao_Regiao_Setor(IEnumerable<NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai)
        {

            // Region codes in the access rows that have no matching Setor in the table simply
            // produce nothing, because filtering runs over the table, not over the access rows.
            IEnumerable<Setor> listaSetor = CarregarSetoresEmCache(codigoEmpresa);

            // Same narrowing one level down: rows are matched on their region, and only the setor
            // codes tied to it are kept.
            IEnumerable<int> lista_ = lista.Where(x => x.CodigoRegiao == codigoGrupoPai).Select(x => x.CodigoSetor).Distinct();

            // Example: rows (region 5, setor 9), (region 5, setor 10) and (region 6, setor 11)
            // with parent 5 keep setores 9 and 10 if the table holds them. The result is lazy,
            // like the region variant.
            return listaSetor.Where(x => lista_.Contains(x.CodigoGrupo));
        }

        public IEnumerable<Bairro> CarregarVinculacao_Setor_Bairro(IEnumerable<NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai)
        {
            // A null access list is not checked and makes Where throw ArgumentNullException when
            // called.
            IEnumerable<Bairro> listaBairro = CarregarBairrosEmCache(codigoEmpresa);

            // Same narrowing for neighbourhoods, matching rows on their setor and keeping the
            // bairro codes.
            IEnumerable<int> lista_ = lista.Where(x => x.CodigoSetor == codigoGrupoPai).Select(x => x.CodigoBairro).Distinct();

            // Example: rows (setor 9, bairro 20) and (setor 9, bairro 21) with parent 9 keep
            // bairros 20 and 21 from the cached table.
            return listaBairro.Where(x => lista_.Contains(x.CodigoGrupo));
        }

        // FIM - Controle de ACESSO

        public void CarregarInformacoesAoLogarUsuario(UsuarioMembership usuario) { }

        #region Consultas entregues ao serviço de aplicação

        /// <summary>
        /// Every method from here to the end of the region returns _servico's result for the same
        /// arguments in the same order, adding no caching or reshaping, so each needs the
        /// three-argument constructor.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarGridDemandas(int codigoEmpresa)
        {
            return _servico.CarregarGridDemandas(codigoEmpresa);
        }

        public IEnumerable<GaleriaFotoDemanda> CarregarFotosDemanda(int codigoEmpresa, int codigoDemanda)
        {
            return _servico.CarregarFotosDemanda(codigoEmpresa, codigoDemanda);
        }

        public IEnumerable<GaleriaFotoTarefa> CarregarFotosTarefa(int codigoEmpresa, int codigoTarefa)
        {
            return _servico.CarregarFotosTarefa(codigoEmpresa, codigoTarefa);
        }

        public IEnumerable<DemandaEdicao> CarregarDemandasPorBairro(int codigoBairro, int codigoEmpresa)
        {
            return _servico.CarregarDemandasPorBairro(codigoBairro, codigoEmpresa);
        }

        public IEnumerable<TarefaOV> CarregarTarefasPorBairro(int codigoBairro)
        {
            return _servico.CarregarTarefasPorBairro(codigoBairro);
        }

        /// <summary>
        /// The caller's List instance itself is handed on, so any change made to it by either side
        /// is seen by the other.
        /// </summary>
        public IEnumerable<TarefaOV> CarregarTarefasPorBairros(List<int> codigoBairro, int codigoRegiao)
        {
            return _servico.CarregarTarefasPorBairros(codigoBairro, codigoRegiao);
        }

        public IEnumerable<GridTarefa> CarregarGridTarefas(int codigoEmpresa)
        {
            return _servico.CarregarGridTarefas(codigoEmpresa);
        }

        public IEnumerable<GridTarefa> CarregarGridTarefaPorPeriodo(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            return _servico.CarregarGridTarefaPorPeriodo(codigoEmpresa, dataInicial, dataFinal);
        }

        public IEnumerable<GridTarefa> CarregarGridTarefaPorPeriodoFim(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            return _servico.CarregarGridTarefaPorPeriodoFim(codigoEmpresa, dataInicial, dataFinal);
        }

        /// <summary>
        /// The demand list is a single string passed on without parsing; its format is whatever the
        /// inner service expects.
        /// </summary>
        public IEnumerable<RelatorioDemanda> CarregarRelatorioDemandas(string listaDemandas, int codigoEmpresa)
        {
            return _servico.CarregarRelatorioDemandas(listaDemandas, codigoEmpresa);
        }

        public LogotipoEmpresa CarregarLogotipoEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarLogotipoEmpresa(codigoEmpresa);
        }

        public IEnumerable<RelatorioDemandaExcel> CarregarRelatorioDemandasExcel(int codigoEmpresa, string listaDemandas)
        {
            return _servico.CarregarRelatorioDemandasExcel(codigoEmpresa, listaDemandas);
        }

        /// <summary>
        /// Overload taking a setor code that returns one TarefaApontamentos object, while the
        /// overload below takes only the task code and returns a sequence.
        /// </summary>
        public TarefaApontamentos CarregarApontamentosTarefa(int codigoTarefa, int codigoSetor)
        {
            return _servico.CarregarApontamentosTarefa(codigoTarefa, codigoSetor);
        }

        public IEnumerable<TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa)
        {
            return _servico.CarregarApontamentosTarefa(codigoTarefa);
        }

        public IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa)
        {
            return _servico.CarregarHistoricoAlteracoesTarefa(codigoTarefa, codigoEmpresa);
        }

        public IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa)
        {
            return _servico.CarregarHistoricoAlteracoesDemanda(codigoDemanda, codigoEmpresa);
        }

        public IEnumerable<RelatorioTarefa> CarregarRelatorioTarefas(string listaTarefas, int codigoEmpresa)
        {
            return _servico.CarregarRelatorioTarefas(listaTarefas, codigoEmpresa);
        }

        public IEnumerable<RelatorioTarefaExcel> CarregarRelatorioTarefasExcel(int codigoEmpresa, string listaTarefas)
        {
            return _servico.CarregarRelatorioTarefasExcel(codigoEmpresa, listaTarefas);
        }

        /// <summary>
        /// Unlike the three Vinculacao methods above that filter cached tables locally, this and
        /// the following Vinculacao methods take no access list and rely on the inner service
        /// alone.
        /// </summary>
        public IEnumerable<SubTipoServico> CarregarVinculacao_TipoServico_SubTipoServico(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_TipoServico_SubTipoServico(codigoEmpresa, codigoGrupoPai);
        }

        public IEnumerable<Bairro> CarregarVinculacao_Fiscal_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Fiscal_Bairro(codigoEmpresa, codigoGrupoPai);
        }

        public IEnumerable<Equipe> CarregarVinculacao_Bairro_Equipe(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Bairro_Equipe(codigoEmpresa, codigoGrupoPai);
        }

        public IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Equipe_Fiscal(codigoEmpresa, codigoGrupoPai);
        }

        /// <summary>
        /// Forwards to the inner method of the matching plural name, kept separate from
        /// CarregarVinculacao_Equipe_Fiscal above.
        /// </summary>
        public IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscais(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Equipe_Fiscais(codigoEmpresa, codigoGrupoPai);
        }

        public IEnumerable<Fiscal> CarregarVinculacao_Fiscal_Regiao(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Fiscal_Regiao(codigoEmpresa, codigoGrupoPai);
        }

        public IEnumerable<Fiscal> CarregarVinculacao_Bairro_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            return _servico.CarregarVinculacao_Bairro_Fiscal(codigoEmpresa, codigoGrupoPai);
        }

        public IEnumerable<Veiculo> CarregarVeiculosEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarVeiculosEmpresa(codigoEmpresa);
        }

        public FormaColeta CarregarFormaPorEntidade(int codigoGrupo)
        {
            return _servico.CarregarFormaPorEntidade(codigoGrupo);
        }

        public VeiculoPosicao CarregarUltimaPosicaoVeiculo(int codigoVeiculo)
        {
            return _servico.CarregarUltimaPosicaoVeiculo(codigoVeiculo);
        }

        public VeiculoIcone CarregarIconeVeiculo(int codigoTipo)
        {
            return _servico.CarregarIconeVeiculo(codigoTipo);
        }

        public IEnumerable<VeiculoPosicao> CarregarUltimaPosicaoListaVeiculos(List<int> listaVeiculos)
        {
            return _servico.CarregarUltimaPosicaoListaVeiculos(listaVeiculos);
        }

        public IEnumerable<FormaColeta> CarregarListaFormasPorEntidades(List<int> listaCodigos)
        {
            return _servico.CarregarListaFormasPorEntidades(listaCodigos);
        }

        /// <summary>
        /// Returns the same NivelAcessoBairro type that the three local Vinculacao methods take as
        /// their access list.
        /// </summary>
        public IEnumerable<NivelAcessoBairro> CarregarNivelAcesso(int codigoEmpresa, int codigoUsuario)
        {
            return _servico.CarregarNivelAcesso(codigoEmpresa, codigoUsuario);
        }

        /// <summary>
        /// Returns a concrete List rather than an IEnumerable, exactly as the inner service
        /// provides it.
        /// </summary>
        public List<Historico> CarregarHistoricoVeiculo(int codigoVeiculo, DateTime horaHistorico)
        {
            return _servico.CarregarHistoricoVeiculo(codigoVeiculo, horaHistorico);
        }

        /// <summary>
        /// TipoForma is named with its full namespace, pinning it to the
        /// Dominio.DemandaTarefa.Enumeradores type.
        /// </summary>
        public IEnumerable<DemandaEdicao> CarregarDemandasPorEntidade(int codigoGrupo, Dominio.DemandaTarefa.Enumeradores.TipoForma tipoForma, int codigoEmpresa)
        {
            return _servico.CarregarDemandasPorEntidade(codigoGrupo, tipoForma, codigoEmpresa);
        }

        public IEnumerable<TarefaOV> CarregarTarefasPorEntidade(int codigoGrupo, Dominio.DemandaTarefa.Enumeradores.TipoForma tipoForma, int codigoEmpresa)
        {
            return _servico.CarregarTarefasPorEntidade(codigoGrupo, tipoForma, codigoEmpresa);
        }

        /// <summary>
        /// Takes the code list before the company code, the reverse of
        /// CarregarGridDemandaPorCodigos further down.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandasPorCodigo(List<int> codigosDemandas, int codigoEmpresa)
        {
            return _servico.CarregarDemandasPorCodigo(codigosDemandas, codigoEmpresa);
        }

        public IEnumerable<GridTarefa> CarregarTarefasPorCodigo(List<int> codigoTarefas, int codigoEmpresa)
        {
            return _servico.CarregarTarefasPorCodigo(codigoTarefas, codigoEmpresa);
        }

        /// <summary>
        /// Returns a single description string for one field and group of the chosen table.
        /// </summary>
        public string CarregarDescricaoTabelaVerticalEvento(int codigoEmpresa, TabelasDemandaTarefa tabelasDemandaTarefa, string nomeCampo, int codigoGrupo)
        {
            return _servico.CarregarDescricaoTabelaVerticalEvento(codigoEmpresa, tabelasDemandaTarefa, nomeCampo, codigoGrupo);
        }

        public IEnumerable<ApontamentoQuantitativoDemanda> CarregarApontamentosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            return _servico.CarregarApontamentosDemanda(codigoDemanda, codigoEmpresa);
        }

        public GridTarefa CarregarGridTarefaPorCodigo(int codigoTarefa, int codigoEmpresa)
        {
            return _servico.CarregarGridTarefaPorCodigo(codigoTarefa, codigoEmpresa);
        }

        public GridDemanda CarregarGridDemandaPorCodigo(int codigoDemanda, int codigoEmpresa)
        {
            return _servico.CarregarGridDemandaPorCodigo(codigoDemanda, codigoEmpresa);
        }

        public IEnumerable<GridDemanda> CarregarGridDemandasPorDataAbertura(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            return _servico.CarregarGridDemandasPorDataAbertura(codigoEmpresa, dataInicial, dataFinal);
        }

        public IEnumerable<GridDemanda> CarregarGridDemandasPorDataTermino(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            return _servico.CarregarGridDemandasPorDataTermino(codigoEmpresa, dataInicial, dataFinal);
        }

        public IEnumerable<ColaboradoresRelatorioDemanda> CarregarColaboradoresDemanda(int codigoDemanda, int codigoEmpresa)
        {
            return _servico.CarregarColaboradoresDemanda(codigoDemanda, codigoEmpresa);
        }

        public IEnumerable<ColaboradoresRelatorioTarefa> CarregarColaboradoresTarefa(int codigoTarefa, int codigoEmpresa)
        {
            return _servico.CarregarColaboradoresTarefa(codigoTarefa, codigoEmpresa);
        }

        public IEnumerable<Medidas> CarregarVinculacao_TipoServico_Medidas(int codigoEmpresa, int codigoTipoServico)
        {
            return _servico.CarregarVinculacao_TipoServico_Medidas(codigoEmpresa, codigoTipoServico);
        }

        public IEnumerable<Colaborador> CarregarColaboradores(int codigoEmpresa)
        {
            return _servico.CarregarColaboradores(codigoEmpresa);
        }

        /// <summary>
        /// Tarefa is qualified with the Contexto namespace, so this returns that entity type.
        /// </summary>
        public Contexto.DemandaTarefa.Entidades.Tarefa CarregarTarefa(int codigo)
        {
            return _servico.CarregarTarefa(codigo);
        }

        /// <summary>
        /// Returns the Demanda entity, the same source type the constructor maps to DetalheDemanda.
        /// </summary>
        public Demanda CarregarDemanda(int codigo)
        {
            return _servico.CarregarDemanda(codigo);
        }

        /// <summary>
        /// Takes the company code first, the reverse parameter order of CarregarDemandasPorCodigo,
        /// so callers must keep the two apart.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarGridDemandaPorCodigos(int codigoEmpresa, List<int> codigosDemandas)
        {
            return _servico.CarregarGridDemandaPorCodigos(codigoEmpresa, codigosDemandas);
        }

        /// <summary>
        /// Company code first, matching CarregarGridDemandaPorCodigos and reversed from
        /// CarregarTarefasPorCodigo.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarGridTarefaPorCodigos(int codigoEmpresa, List<int> codigosTarefas)
        {
            return _servico.CarregarGridTarefaPorCodigos(codigoEmpresa, codigosTarefas);
        }

        #endregion
    }
}
