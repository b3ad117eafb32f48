using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Aplicacao.Geral;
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
    public class DemandaTarefaConsultaServicoCache : IDemandaTarefaConsultaServico, IDisposable, IProviderServico
    {
        private readonly ICache _cache;
        private readonly IClienteGenerico _cliente;

        public DemandaTarefaConsultaServicoCache(ICache cache, IClienteGenerico cliente) {
            _cache = cache;
            _cliente = cliente;

            // These maps are registered on the static AutoMapper configuration each time an
            // instance is built.
            Mapper.CreateMap<Demanda, DetalheDemanda>();
            Mapper.CreateMap<TarefaApontamento, DetalheTarefa>();
            Mapper.CreateMap<DemandaApontamentoFoto, GaleriaFotoDemanda>();
            Mapper.CreateMap<TarefaApontamentoFoto, GaleriaFotoTarefa>();
            Mapper.CreateMap<Tarefa, TarefaOV>();
            Mapper.CreateMap<RastreamentoHistorico, Historico>();
        }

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

        ~DemandaTarefaConsultaServicoCache() {
            Dispose(false);
        }

        public DetalheDemanda CarregarDetalheDemanda(int codigoDemanda) {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string>
            {
                {"codigoDemanda", codigoDemanda.ToString()}
            };

            DetalheDemanda detalheDemanda = _cliente.GetObject<DetalheDemanda>("DemandaTarefa/Consulta/CarregarDetalheDemanda", parametrosQuery);

            var galeria = new List<ApontamentoDemandaFoto>();

            // Flattens the photos of every task record into one gallery, copying status fields
            // from the owning record onto each photo.
            foreach (DemandaApontamento apontamentoDemanda in detalheDemanda.ApontamentoDemandas)
            {
                foreach (DemandaApontamentoFoto foto in apontamentoDemanda.FotoDemandas)
                {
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
                if (x.UnidadeMedida.HasValue)
                    x.DescricaoMedida = medidas.SingleOrDefault(m => m.CodigoGrupo == x.UnidadeMedida)?.Descricao;
            });

            // The gallery is ordered by photo date across all records, not grouped per record.
            detalheDemanda.ApontamentoDemandaFoto = galeria.OrderBy(x => x.Data);

            // Cleared after its photos were copied into the gallery, so callers receive them only
            // through ApontamentoDemandaFoto.
            detalheDemanda.ApontamentoDemandas = null;

            return detalheDemanda;
        }

        public IEnumerable<MacroSetor> CarregarMacroSetoresEmCache(int codigoEmpresa) {
            Dictionary<int,MacroSetor> listaMacroSetores = _cache.Carregar<Dictionary<int, MacroSetor>>(GerarChaveCache.GetChaveMacroSetoresCodigoGrupo(codigoEmpresa));

            // A cache miss is the only path that reaches the service; a hit never refreshes, and
            // AtualizarCacheDemandaTarefa is what overwrites these entries.
            if (listaMacroSetores == null)
            {
                Dictionary<string, string> parametrosQuery = new Dictionary<string, string> {{"codigoEmpresa", codigoEmpresa.ToString()}};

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

            return listaMacroSetores.Values.ToList();
        }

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

                _cache.Adicionar(GerarChaveCache.GetChaveRegioesCodigoGrupo(codigoEmpresa), consulta.ToDictionary(c => c.CodigoGrupo, d => d));

                return consulta;
            }

            return listaRegioes.Values.ToList();
        }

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

                _cache.Adicionar(GerarChaveCache.GetChaveSetoresCodigoGrupo(codigoEmpresa), consulta.ToDictionary(c => c.CodigoGrupo, d => d));

                return consulta;
            }

            return listaSetores.Values.ToList();
        }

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

            IEnumerable<Fiscal> consulta = _cliente.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarFiscaisEmCache", parametrosQuery);

            return consulta;
        }

        public IEnumerable<Equipe> CarregarEquipesEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            IEnumerable<Equipe> consulta = _cliente.GetListaObjeto<Equipe>("DemandaTarefa/Consulta/CarregarEquipesEmCache", parametrosQuery);

            return consulta;
        }
        public IEnumerable<TipoServico> CarregarTiposServicosEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            IEnumerable<TipoServico> consulta = _cliente.GetListaObjeto<TipoServico>("DemandaTarefa/Consulta/CarregarTiposServicosEmCache", parametrosQuery);

            return consulta;
        }

        public IEnumerable<Medidas> CarregarUnidadesMedidaEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            IEnumerable<Medidas> consulta = _cliente.GetListaObjeto<Medidas>("DemandaTarefa/Consulta/CarregarUnidadesMedidaEmCache", parametrosQuery);

            return consulta;
        }

        public IEnumerable<SubTipoServico> CarregarSubTiposServicosEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            IEnumerable<SubTipoServico> consulta = _cliente.GetListaObjeto<SubTipoServico>("DemandaTarefa/Consulta/CarregarSubTiposServicosEmCache", parametrosQuery);

            return consulta;
        }

        public IEnumerable<TipoFiscal> CarregarTiposFiscaisEmCache(int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };

            IEnumerable<TipoFiscal> consulta = _cliente.GetListaObjeto<TipoFiscal>("DemandaTarefa/Consulta/CarregarTiposFiscaisEmCache", parametrosQuery);

            return consulta;
        }

        public DetalheTarefa CarregarDetalheTarefa(int codigoApontamento, int codigoEmpresa)
        {
            Dictionary<string, string> parametrosQuery = new Dictionary<string, string>
            {
                {"codigoApontamento", codigoApontamento.ToString()},
                {"codigoEmpresa", codigoEmpresa.ToString()}
            };

            DetalheTarefa detalheTarefa = _cliente.GetObject<DetalheTarefa>("DemandaTarefa/Consulta/CarregarDetalheTarefa", parametrosQuery);

            return detalheTarefa;
        }

        /// <summary>
        /// Rewrites the four area caches for each company that reports a configuration. A table
        /// whose reply is null keeps its previous cached entry instead of being cleared.
        /// </summary>
        public void AtualizarCacheDemandaTarefa()
        {
            var empresas = CarregarEmpresas();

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

            IEnumerable<Setor> listaSetor = CarregarSetoresEmCache(codigoEmpresa);

            // Same narrowing one level down: rows are matched on their region, and only the setor
            // codes tied to it are kept.
            IEnumerable<int> lista_ = lista.Where(x => x.CodigoRegiao == codigoGrupoPai).Select(x => x.CodigoSetor).Distinct();

            return listaSetor.Where(x => lista_.Contains(x.CodigoGrupo));
        }

        public IEnumerable<Bairro> CarregarVinculacao_Setor_Bairro(IEnumerable<NivelAcessoBairro> lista, int codigoEmpresa, int codigoGrupoPai)
        {
            IEnumerable<Bairro> listaBairro = CarregarBairrosEmCache(codigoEmpresa);

            // Same narrowing for neighbourhoods, matching rows on their setor and keeping the
            // bairro codes.
            IEnumerable<int> lista_ = lista.Where(x => x.CodigoSetor == codigoGrupoPai).Select(x => x.CodigoBairro).Distinct();

            return listaBairro.Where(x => lista_.Contains(x.CodigoGrupo));
        }

        // FIM - Controle de ACESSO

        public void CarregarInformacoesAoLogarUsuario(UsuarioMembership usuario) { }

        #region Consultas à API do servidor de dados

        public IEnumerable<GridDemanda> CarregarGridDemandas(int codigoEmpresa)
        {
            var listaParam = new Dictionary<string, string>
            {
                {"codigoEmpresa", codigoEmpresa.ToString() }
            };
            IEnumerable<GridDemanda> lista = _cliente.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarDemandas", listaParam);

            return lista;
        }

        public IEnumerable<GaleriaFotoDemanda> CarregarFotosDemanda(int codigoEmpresa, int codigoDemanda)
        {
            IEnumerable<GaleriaFotoDemanda> lista;

            var listaParam = new Dictionary<string, string>
            {
                {"codigoDemanda", codigoDemanda.ToString() },
                {"codigoEmpresa", codigoEmpresa.ToString() }
            };

            var listaFotos = _cliente.GetListaObjeto<Contexto.DemandaTarefa.Entidades.DemandaApontamentoFoto>("DemandaTarefa/Consulta/CarregarFotosDemanda", listaParam);

            lista = listaFotos.MapearListaPara<GaleriaFotoDemanda>();

            var tipos1 = CarregarTiposServicosEmCache(codigoEmpresa);
            var sub = CarregarSubTiposServicosEmCache(codigoEmpresa);
            foreach (GaleriaFotoDemanda item in lista)
            {
                var tipo = tipos1.FirstOrDefault(x => x.CodigoGrupo == item.CodigoTipoServico);
                item.Tipo = tipo != null ? tipo.Descricao : String.Empty;

                var subTipo = sub.FirstOrDefault(x => x.CodigoGrupo == item.CodigoSubTipoServico);
                item.SubTipo = subTipo != null ? subTipo.Descricao : String.Empty;

            }

            return lista;
        }

        public IEnumerable<GaleriaFotoTarefa> CarregarFotosTarefa(int codigoEmpresa, int codigoTarefa)
        {
            IEnumerable<GaleriaFotoTarefa> lista;

            var listaParam = new Dictionary<string, string>
            {
                {"codigoTarefa", codigoTarefa.ToString() },
                {"codigoEmpresa", codigoEmpresa.ToString() }
            };

            var listaFotos = _cliente.GetListaObjeto<TarefaApontamentoFoto>("DemandaTarefa/Consulta/CarregarFotosTarefa", listaParam);

            lista = listaFotos.MapearListaPara<GaleriaFotoTarefa>();

            var setor = CarregarSetoresEmCache(codigoEmpresa);
            foreach (var item in lista)
            {
                if (item != null)
                {
                    var regiao = setor.FirstOrDefault(x => x.CodigoGrupo == item.ApontamentoTarefa.Tarefa.CodigoSetor);
                    item.Setor = regiao != null ? regiao.Descricao : string.Empty;
                    item.DataInicioTarefa = item.ApontamentoTarefa.Tarefa.DataHoraInicio.HasValue ? item.ApontamentoTarefa.Tarefa.DataHoraInicio.Value.ToString("dd/MM/yyyy") : string.Empty;
                    item.HoraInicioTarefa = item.ApontamentoTarefa.Tarefa.DataHoraInicio.HasValue ? item.ApontamentoTarefa.Tarefa.DataHoraInicio.Value.ToString("HH:mm") : string.Empty;
                    item.DataFimTarefa = item.ApontamentoTarefa.Tarefa.DataHoraFim.HasValue ? item.ApontamentoTarefa.Tarefa.DataHoraFim.Value.ToString("dd/MM/yyyy") : string.Empty;
                    item.HoraFimTarefa = item.ApontamentoTarefa.Tarefa.DataHoraFim.HasValue ? item.ApontamentoTarefa.Tarefa.DataHoraFim.Value.ToString("HH:mm") : string.Empty;
                }
            }
            return lista;
        }

        public IEnumerable<DemandaEdicao> CarregarDemandasPorBairro(int codigoBairro, int codigoEmpresa)
        {
            var listaParam = new Dictionary<string, string>
            {
                {"codigoBairro", codigoBairro.ToString()},
                {"codigoEmpresa", codigoEmpresa.ToString()}
            };

            IEnumerable<DemandaEdicao> lista = _cliente.GetListaObjeto<DemandaEdicao>("DemandaTarefa/Consulta/CarregarDemandasPorBairro", listaParam);
            return lista;
        }

        public IEnumerable<TarefaOV> CarregarTarefasPorBairro(int codigoBairro)
        {
            var listaParam = new Dictionary<string, string>
            {
                {"codigoBairro", codigoBairro.ToString()}
            };
            var tarefas = _cliente.GetListaObjeto<Contexto.DemandaTarefa.Entidades.Tarefa>("DemandaTarefa/Consulta/CarregarTarefasPorBairro", listaParam);

            return tarefas.MapearListaPara<TarefaOV>();
        }

        public IEnumerable<TarefaOV> CarregarTarefasPorBairros(List<int> codigoBairro, int codigoRegiao)
        {
            var listaParam = new Dictionary<string, string>
            {
                {"codigoBairro", string.Join(",", codigoBairro)},
                {"codigoRegiao", codigoRegiao.ToString()}
            };
            var tarefas = _cliente.GetListaObjeto<Contexto.DemandaTarefa.Entidades.Tarefa>("DemandaTarefa/Consulta/CarregarTarefasPorBairros", listaParam);
            return tarefas.MapearListaPara<TarefaOV>();
        }

        public IEnumerable<GridTarefa> CarregarGridTarefas(int codigoEmpresa)
        {
            var listaParam = new Dictionary<string, string>
            {
                {"codigoEmpresa", codigoEmpresa.ToString() }
            };
            IEnumerable<GridTarefa> lista = _cliente.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarTarefas", listaParam);

            return lista;
        }

        public IEnumerable<GridTarefa> CarregarGridTarefaPorPeriodo(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var listaParam = new Dictionary<string, string>
            {
                {"codigoEmpresa", codigoEmpresa.ToString() },
                {"dataInicial", string.Format("{0:u}", dataInicial.ToUniversalTime()) },
                {"dataFinal", string.Format("{0:u}", dataFinal.ToUniversalTime()) }
            };
            IEnumerable<GridTarefa> lista = _cliente.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarTarefasPorPeriodo", listaParam);

            return lista;
        }

        public IEnumerable<GridTarefa> CarregarGridTarefaPorPeriodoFim(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var listaParam = new Dictionary<string, string>
            {
                {"codigoEmpresa", codigoEmpresa.ToString() },
                {"dataInicial", string.Format("{0:u}", dataInicial.ToUniversalTime()) },
                {"dataFinal", string.Format("{0:u}", dataFinal.ToUniversalTime()) }
            };
            IEnumerable<GridTarefa> lista = _cliente.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarTarefasPorPeriodoFim", listaParam);

            return lista;
        }

        public IEnumerable<RelatorioDemanda> CarregarRelatorioDemandas(string listaDemandas, int codigoEmpresa)
        {
            var param = new Dictionary<string, string>
            {
                {"codigoEmpresa", codigoEmpresa.ToString() },
                {"listaDemandas", listaDemandas }
            };
            var relatorio = _cliente.GetListaObjeto<RelatorioDemanda>("DemandaTarefa/Consulta/RelatorioDemanda", param);
            return relatorio;
        }

        public LogotipoEmpresa CarregarLogotipoEmpresa(int codigoEmpresa)
        {
            var param = new Dictionary<string, string>
            {
                {"codigoEmpresa", codigoEmpresa.ToString()}
            };
            var logotipo = _cliente.GetObject<LogotipoEmpresa>("DemandaTarefa/Consulta/CarregarLogotipoEmpresa", param);
            return logotipo;
        }

        public IEnumerable<RelatorioDemandaExcel> CarregarRelatorioDemandasExcel(int codigoEmpresa, string listaDemandas)
        {
            var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "listaDemandas", listaDemandas } };
            var relatorio = _cliente.GetListaObjeto<RelatorioDemandaExcel>("DemandaTarefa/Consulta/RelatorioDemandaExcel", param);
            return relatorio;
        }

        public TarefaApontamentos CarregarApontamentosTarefa(int codigoTarefa, int codigoSetor)
        {
            var param = new Dictionary<string, string> { { "codigoTarefa", codigoTarefa.ToString() }, { "codigoSetor", codigoSetor.ToString() } };
            var apontamento = _cliente.GetObject<TarefaApontamentos>("DemandaTarefa/Consulta/CarregarApontamentosTarefa", param);
            return apontamento;
        }

        public IEnumerable<TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa)
        {
            var param = new Dictionary<string, string> { { "codigoTarefa", codigoTarefa.ToString() } };
            var apontamento = _cliente.GetObject<IEnumerable<TarefaApontamento>>("DemandaTarefa/Consulta/CarregarApontamentosTarefa", param);
            return apontamento;
        }

        public IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa)
        {
            var param = new Dictionary<string, string>();
            param["codigoTarefa"] = codigoTarefa.ToString();
            param["codigoEmpresa"] = codigoEmpresa.ToString();
            IEnumerable<HistoricoAlteracoesDemandaTarefa> lista = _cliente.GetListaObjeto<HistoricoAlteracoesDemandaTarefa>("DemandaTarefa/Consulta/CarregarHistoricoAlteracoesTarefa", param);
            return lista;
        }

        public IEnumerable<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoDemanda", codigoDemanda.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            IEnumerable<HistoricoAlteracoesDemandaTarefa> lista = _cliente.GetListaObjeto<HistoricoAlteracoesDemandaTarefa>("DemandaTarefa/Consulta/CarregarHistoricoAlteracoesDemanda", param);
            return lista;
        }

        public IEnumerable<RelatorioTarefa> CarregarRelatorioTarefas(string listaTarefas, int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "listaTarefas", listaTarefas } };
            var relatorio = _cliente.GetListaObjeto<RelatorioTarefa>("DemandaTarefa/Consulta/RelatorioTarefa", param);
            return relatorio;
        }

        public IEnumerable<RelatorioTarefaExcel> CarregarRelatorioTarefasExcel(int codigoEmpresa, string listaTarefas)
        {
            var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "listaTarefas", listaTarefas } };
            var relatorio = _cliente.GetListaObjeto<RelatorioTarefaExcel>("DemandaTarefa/Consulta/RelatorioTarefaExcel", param);
            return relatorio;
        }

        public IEnumerable<SubTipoServico> CarregarVinculacao_TipoServico_SubTipoServico(int codigoEmpresa, int codigoGrupoPai)
        {
            var params1 = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
            var lista = _cliente.GetListaObjeto<SubTipoServico>("DemandaTarefa/Consulta/CarregarVinculacao_TipoServico_SubTipoServico", params1);
            return lista;
        }

        public IEnumerable<Bairro> CarregarVinculacao_Fiscal_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            var params1 = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
            IEnumerable<Bairro> lista = _cliente.GetListaObjeto<Bairro>("DemandaTarefa/Consulta/CarregarVinculacao_Fiscal_Bairro", params1);
            return lista;
        }

        public IEnumerable<Equipe> CarregarVinculacao_Bairro_Equipe(int codigoEmpresa, int codigoGrupoPai)
        {
            var params1 = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
            IEnumerable<Equipe> lista = _cliente.GetListaObjeto<Equipe>("DemandaTarefa/Consulta/CarregarVinculacao_Bairro_Equipe", params1);
            return lista;
        }

        public IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            var params1 = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
            IEnumerable<Fiscal> lista = _cliente.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarVinculacao_Equipe_Fiscal", params1);
            return lista;
        }

        public IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscais(int codigoEmpresa, int codigoGrupoPai)
        {
            var params1 = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
            IEnumerable<Fiscal> lista = _cliente.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarVinculacao_Equipe_Fiscais", params1);
            return lista;
        }

        public IEnumerable<Fiscal> CarregarVinculacao_Fiscal_Regiao(int codigoEmpresa, int codigoGrupoPai)
        {
            var params1 = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
            IEnumerable<Fiscal> lista = _cliente.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarVinculacao_Fiscal_Regiao", params1);
            return lista;
        }

        public IEnumerable<Fiscal> CarregarVinculacao_Bairro_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            var params1 = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoGrupoPai.ToString() } };
            IEnumerable<Fiscal> lista = _cliente.GetListaObjeto<Fiscal>("DemandaTarefa/Consulta/CarregarVinculacao_Bairro_Fiscal", params1);
            return lista;
        }

        public IEnumerable<Veiculo> CarregarVeiculosEmpresa(int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _cliente.GetListaObjeto<Veiculo>("DemandaTarefa/Consulta/CarregarVeiculosEmpresa", param);
        }

        public FormaColeta CarregarFormaPorEntidade(int codigoGrupo)
        {
            var param = new Dictionary<string, string> { { "codigoGrupo", codigoGrupo.ToString() } };
            return _cliente.GetObject<FormaColeta>("DemandaTarefa/Consulta/CarregarFormaPorEntidade", param);
        }

        public VeiculoPosicao CarregarUltimaPosicaoVeiculo(int codigoVeiculo)
        {
            var param = new Dictionary<string, string> { { "codigoVeiculo", codigoVeiculo.ToString() } };
            var posicao = _cliente.GetObject<VeiculoPosicao>("DemandaTarefa/Consulta/CarregarUltimaPosicaoVeiculo", param);
            return posicao;
        }

        public VeiculoIcone CarregarIconeVeiculo(int codigoTipo)
        {
            var param = new Dictionary<string, string> { { "codigoTipo", codigoTipo.ToString() } };
            var icone = _cliente.GetObject<VeiculoIcone>("DemandaTarefa/Consulta/CarregarIconeVeiculo", param);
            return icone;
        }

        public IEnumerable<VeiculoPosicao> CarregarUltimaPosicaoListaVeiculos(List<int> listaVeiculos)
        {
            string veiculos = string.Empty;
            listaVeiculos.ForEach(veiculo =>
            {
                veiculos = veiculos + veiculo + ";";
            });
            var param = new Dictionary<string, string> { { "veiculos", veiculos } };
            return _cliente.GetListaObjeto<VeiculoPosicao>("DemandaTarefa/Consulta/CarregarUltimaPosicaoListaVeiculos", param);
        }

        public IEnumerable<FormaColeta> CarregarListaFormasPorEntidades(List<int> listaCodigos)
        {
            var lista = _cliente.PostObject<IEnumerable<FormaColeta>, List<int>>("DemandaTarefa/Consulta/CarregarListaFormasPorEntidades", listaCodigos);
            return lista;
        }

        public IEnumerable<NivelAcessoBairro> CarregarNivelAcesso(int codigoEmpresa, int codigoUsuario)
        {
            var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoUsuario", codigoUsuario.ToString() } };
            var lista = _cliente.GetListaObjeto<NivelAcessoBairro>("DemandaTarefa/Consulta/CarregarNivelAcesso", param);
            return lista;
        }

        public List<Historico> CarregarHistoricoVeiculo(int codigoVeiculo, DateTime horaHistorico)
        {
            var param = new Dictionary<string, string> { { "codigoVeiculo", codigoVeiculo.ToString() }, { "horaHistorico", string.Format("{0:u}", horaHistorico.ToUniversalTime()) } };
            var lista = _cliente.GetListaObjeto<RastreamentoHistorico>("DemandaTarefa/Consulta/CarregarHistoricoVeiculo", param);
            var novaLista = lista.MapearListaPara<Dominio.DemandaTarefa.ObjetoValor.Historico>().OrderBy(h => h.Codigo).ToList();
            return novaLista;
        }

        public IEnumerable<DemandaEdicao> CarregarDemandasPorEntidade(int codigoGrupo, Dominio.DemandaTarefa.Enumeradores.TipoForma tipoForma, int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoGrupo", codigoGrupo.ToString() }, { "tipoForma", tipoForma.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            var lista = _cliente.GetListaObjeto<DemandaEdicao>("DemandaTarefa/Consulta/CarregarDemandasPorEntidade", param);
            return lista;
        }

        public IEnumerable<TarefaOV> CarregarTarefasPorEntidade(int codigoGrupo, Dominio.DemandaTarefa.Enumeradores.TipoForma tipoForma, int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoGrupo", codigoGrupo.ToString() }, { "tipoForma", tipoForma.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            IEnumerable<TarefaOV> lista = _cliente.GetListaObjeto<TarefaOV>("DemandaTarefa/Consulta/CarregarTarefasPorEntidade", param);
            return lista;
        }

        public IEnumerable<GridDemanda> CarregarDemandasPorCodigo(List<int> codigosDemandas, int codigoEmpresa)
        {
            string listaDemandas = string.Empty;
            codigosDemandas.ForEach(demanda =>
            {
                listaDemandas = listaDemandas + demanda + ";";
            });
            var param = new Dictionary<string, string> { { "codigos", listaDemandas }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            var lista = _cliente.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarDemandasPorCodigo", param);
            return lista;
        }

        public IEnumerable<GridTarefa> CarregarTarefasPorCodigo(List<int> codigoTarefas, int codigoEmpresa)
        {
            string listaDemandas = string.Empty;
            codigoTarefas.ForEach(demanda =>
            {
                listaDemandas = listaDemandas + demanda + ";";
            });
            var param = new Dictionary<string, string> { { "codigos", listaDemandas }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            var lista = _cliente.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarTarefasPorCodigo", param);
            return lista;
        }

        public string CarregarDescricaoTabelaVerticalEvento(int codigoEmpresa, TabelasDemandaTarefa tabelasDemandaTarefa, string nomeCampo, int codigoGrupo)
        {
            var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "tipoTabela", tabelasDemandaTarefa.ToString() }, { "nomeCampo", nomeCampo},{"codigoGrupo", codigoGrupo.ToString()} };
            var descricao = _cliente.GetObject<string>("DemandaTarefa/Consulta/CarregarDescricaoTabelaVerticalEvento", param);
            return descricao;
        }

        public IEnumerable<ApontamentoQuantitativoDemanda> CarregarApontamentosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoDemanda", codigoDemanda.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            var lista = _cliente.GetListaObjeto<ApontamentoQuantitativoDemanda>("DemandaTarefa/Consulta/CarregarApontamentosDemanda", param);
            return lista;
        }

        public GridTarefa CarregarGridTarefaPorCodigo(int codigoTarefa, int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoTarefa", codigoTarefa.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            var model = _cliente.GetObject<GridTarefa>("DemandaTarefa/Consulta/CarregarGridTarefaPorCodigo", param);
            return model;
        }

        public GridDemanda CarregarGridDemandaPorCodigo(int codigoDemanda, int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoDemanda", codigoDemanda.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            var model = _cliente.GetObject<GridDemanda>("DemandaTarefa/Consulta/CarregarGridDemandaPorCodigo", param);
            return model;
        }

        public IEnumerable<GridDemanda> CarregarGridDemandasPorDataAbertura(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var param = CarregarParametros(codigoEmpresa, dataInicial, dataFinal);

            var lista = _cliente.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarDemandasPorDataAbertura", param);

            return lista;
        }

        public IEnumerable<GridDemanda> CarregarGridDemandasPorDataTermino(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var param = CarregarParametros(codigoEmpresa, dataInicial, dataFinal);

            var lista = _cliente.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarDemandasPorDataTermino", param);

            return lista;
        }

        public IEnumerable<ColaboradoresRelatorioDemanda> CarregarColaboradoresDemanda(int codigoDemanda, int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoDemanda", codigoDemanda.ToString() } };
            var lista = _cliente.GetListaObjeto<ColaboradoresRelatorioDemanda>("DemandaTarefa/Consulta/CarregarColaboradoresDemanda", param);
            return lista;
        }

        public IEnumerable<ColaboradoresRelatorioTarefa> CarregarColaboradoresTarefa(int codigoTarefa, int codigoEmpresa)
        {
            var param = new Dictionary<string, string> { { "codigoTarefa", codigoTarefa.ToString() }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            var lista = _cliente.GetListaObjeto<ColaboradoresRelatorioTarefa>("DemandaTarefa/Consulta/CarregarColaboradoresTarefa", param);
            return lista;
        }

        public IEnumerable<Medidas> CarregarVinculacao_TipoServico_Medidas(int codigoEmpresa, int codigoTipoServico)
        {
            var params1 = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "codigoGrupoPai", codigoTipoServico.ToString() } };
            IEnumerable<Medidas> lista = _cliente.GetListaObjeto<Medidas>("DemandaTarefa/Consulta/CarregarVinculacao_TipoServico_Medidas", params1);
            return lista;
        }

        public IEnumerable<Colaborador> CarregarColaboradores(int codigoEmpresa)
        {
            var params1 = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() } };
            IEnumerable<Colaborador> lista = _cliente.GetListaObjeto<Colaborador>("DemandaTarefa/Consulta/CarregarColaboradores", params1);
            return lista;
        }

        public Contexto.DemandaTarefa.Entidades.Tarefa CarregarTarefa(int codigo)
        {
            var param = new Dictionary<string, string> { { "codigo", codigo.ToString() } };
            return _cliente.GetObject<Contexto.DemandaTarefa.Entidades.Tarefa>("DemandaTarefa/Consulta/CarregarTarefa", param);
        }

        public Demanda CarregarDemanda(int codigo)
        {
            var param = new Dictionary<string, string> { { "codigo", codigo.ToString() } };
            return _cliente.GetObject<Contexto.DemandaTarefa.Entidades.Demanda>("DemandaTarefa/Consulta/CarregarDemanda", param);
        }

        public IEnumerable<GridDemanda> CarregarGridDemandaPorCodigos(int codigoEmpresa, List<int> codigosDemandas)
        {
            var param = new Dictionary<string, string> { { "codigos", string.Join(",", codigosDemandas) }, { "codigoEmpresa", codigoEmpresa.ToString() } };
            return _cliente.GetListaObjeto<GridDemanda>("DemandaTarefa/Consulta/CarregarGridDemandaPorCodigos", param);
        }

        public IEnumerable<GridTarefa> CarregarGridTarefaPorCodigos(int codigoEmpresa, List<int> codigosTarefas)
        {
            var param = new Dictionary<string, string> { { "codigos", string.Join(",", codigosTarefas) }, { "codigoEmpresa", codigoEmpresa.ToString() } };

            var lista = _cliente.GetListaObjeto<GridTarefa>("DemandaTarefa/Consulta/CarregarGridTarefaPorCodigos", param);

            return lista;
        }

        private Dictionary<string, string> CarregarParametros(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var param = new Dictionary<string, string> { { "codigoEmpresa", codigoEmpresa.ToString() }, { "dataInicial", string.Format("{0:u}", dataInicial.ToUniversalTime()) }, { "dataFinal", string.Format("{0:u}", dataFinal.ToUniversalTime()) } };
            return param;
        }

        #endregion
    }
}
