/*
 * Serves the task screens of an MVC area: listing tasks in a filterable grid, browsing regions and
 * neighborhoods with their demand and task counts, editing, saving, approving, sending and
 * deleting tasks, exporting reports, and storing a per-user logo. Every action reads the current
 * user from Membership as UsuarioMembership and scopes queries to that user's company code. Reads
 * go through the query service and writes go through the command service. Most list actions keep
 * only rows whose neighborhood appears in the user's NivelAcessoBairros. The constructor fills
 * that list when it is empty. Grid loaders all end in CarregarGrid, and save, approve and send all
 * pass through SalvarTarefaCommon, which sets the status before the command service is called.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Dominio.DemandaTarefa.Contratos.Aplicacao;
using Area.DemandaTarefa.ViewModel;
using InfraEstrutura.Geral;
using Area.Comum.Models;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Tipos;
using Newtonsoft.Json;
using Area.Comum.Filters;
using Dominio.DemandaTarefa.Enumeradores;
using Area.Comum.MetodosExtensao;
using Aplicacao.Geral;
using Aplicacao.Geral.Componente.Grid;
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Estrutura;
using Dominio.DemandaTarefa.ObjetoValor;
using Area.DemandaTarefa.Action;
using InfraEstrutura.Acesso;
using InfraEstrutura.Aplicacao;
using InfraEstrutura;

namespace Area.DemandaTarefa.Controllers
{
    /// <summary>
    /// Most actions return a JSON string rather than an ActionResult, so the client receives the
    /// serialized text produced by ToJson directly.
    /// </summary>
    public class TarefaController : Controller
    {
        /// <summary>
        /// Query side: every read in this controller, including cached lookup tables and the
        /// access-level load in the constructor.
        /// </summary>
        private readonly IDemandaTarefaConsultaServico _servico;
        /// <summary>
        /// Command side: save, send and delete go through this service.
        /// </summary>
        private readonly IDemandaTarefaComandoServico _servicoComando;
        /// <summary>
        /// Read only by Index, to fetch per-company general settings.
        /// </summary>
        private readonly ICache cache;

        /// <summary>
        /// Runs for each controller instance, so the map registration and the access-level check
        /// happen per request.
        /// </summary>
        public TarefaController(IDemandaTarefaConsultaServico servico, IDemandaTarefaComandoServico servicoComando, ICache cache)
        {
            _servico = servico;
            _servicoComando = servicoComando;
            this.cache = cache;
            // Registers the Bairro to BairroViewModel mapping in AutoMapper's static
            // configuration.
            AutoMapper.Mapper.CreateMap<Bairro, BairroViewModel>();
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Access levels are loaded only when the user's list is empty. If the service returns
            // null or nothing, the list stays empty, every neighborhood filter below drops all
            // rows, and the query runs again on the next request.
            if (usuario != null && !usuario.NivelAcessoBairros.Any())
            {
                var niveis= _servico.CarregarNivelAcesso(usuario.CodigoEmpresa, usuario.CodigoUsuario);
                if (niveis != null)
                    usuario.NivelAcessoBairros = niveis.ToList();
            }
        }

        #region Actions

        /// <summary>
        /// Renders the main page and passes the map key and an optional task code to the view.
        /// </summary>
        public ActionResult Index(int? codigoTarefa)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            ConfiguracoesGeraisCache configuracoesGerais = null;
            if (usuario != null)
            {
                // The cache key is derived from the company code, so users of the same company
                // share one settings entry.
                var keyConfiguracaoGerais = ConfiguracoesGeraisCache.KeyConfiguracaoGerais(usuario.CodigoEmpresa);
                configuracoesGerais = cache.Carregar<ConfiguracoesGeraisCache>(keyConfiguracaoGerais);
            }

            // Falls back to ConfiguracoesGerais.GetKeyMap() when there is no user, no cache entry,
            // or the cached Key is null.
            ViewBag.ChaveMapa = configuracoesGerais?.Key ?? ConfiguracoesGerais.GetKeyMap();

            Logger.Telemetry("Tarefa.Index");

            // A missing codigoTarefa becomes 0, which CarregarGridTarefa treats as "load every
            // task of the company".
            ViewBag.CodigoTarefa = codigoTarefa.GetValueOrDefault();

            return View();
        }

        /// <summary>
        /// Positive code: loads that single task. Otherwise: loads all company tasks. Both paths
        /// then keep only tasks in the user's allowed neighborhoods. For example, with allowed
        /// neighborhoods {3, 7} and tasks in neighborhoods 3, 5 and 7, the tasks in 3 and 7 are
        /// kept.
        /// </summary>
        public string CarregarGridTarefa(int codigoTarefa)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var listaTarefas = new List<GridTarefa>();

            var listFiltro = new List<GridTarefa>();
            if (codigoTarefa > 0)
            {
                var tarefa = _servico.CarregarGridTarefaPorCodigo(codigoTarefa, usuario.CodigoEmpresa);
                if (tarefa != null)
                    listaTarefas.Add(tarefa);
            }
            else
            {
                var result = _servico.CarregarGridTarefas(usuario.CodigoEmpresa);
                if (result != null)
                    listaTarefas = result.ToList();
            }

            foreach (var tarefa in listaTarefas)
            {
                // The allowed codes are projected again for each task, so the cost grows with
                // tasks times access levels.
                if (usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(tarefa.CodigoBairro))
                    listFiltro.Add(tarefa);
            }

            return CarregarGrid(listFiltro.ToList());
        }

        [HttpGet]
        public string VerificarPermissoes()
        {
            //PARA VERIFICAÇÃO SE TEM TAREFAS PARA O USUÁRIO. E CASO NÃO TIVER NÃO ESTOURA PROBLEMA NO MOBPRO.
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Serializes a plain boolean: true when the user has at least one neighborhood access
            // level.
            return (usuario.NivelAcessoBairros.Count > 0).ToJson();
        }

        /// <summary>
        /// Loads tasks by a date range through the service's period query, then applies the same
        /// neighborhood filter before building the grid.
        /// </summary>
        [HttpGet]
        public string CarregarGridTarefaPorData(DateTime dataInicial, DateTime dataFinal)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var result = _servico.CarregarGridTarefaPorPeriodo(usuario.CodigoEmpresa, dataInicial, dataFinal);
            var tarefas = new List<GridTarefa>();
            foreach (var tarefa in result)
            {
                if (usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(tarefa.CodigoBairro))
                    tarefas.Add(tarefa);
            }

            return CarregarGrid(tarefas.ToList());
        }

        /// <summary>
        /// Same as CarregarGridTarefaPorData, but through the service's end-period query.
        /// </summary>
        [HttpGet]
        public string CarregarGridTarefaPorDataFim(DateTime dataInicial, DateTime dataFinal)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var result = _servico.CarregarGridTarefaPorPeriodoFim(usuario.CodigoEmpresa, dataInicial, dataFinal);
            var tarefas = new List<GridTarefa>();
            foreach (var tarefa in result)
            {
                if (usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(tarefa.CodigoBairro))
                    tarefas.Add(tarefa);
            }

            return CarregarGrid(tarefas.ToList());
        }

        [HttpGet]
        public string CarregarGridTarefaPorCodigos(string codigos)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Expects comma-separated integers, for example "12,40" becomes [12, 40].
            // Convert.ToInt32 throws a FormatException on any non-numeric piece, including the
            // empty piece left by a trailing comma.
            var tarefas = codigos.Split(',').Select(x => Convert.ToInt32(x)).ToList();
            var result = _servico.CarregarGridTarefaPorCodigos(usuario.CodigoEmpresa, tarefas);
            // A null result makes the whole expression null, and CarregarGrid turns that into its
            // placeholder row.
            return CarregarGrid(result?.Where(d => usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(d.CodigoBairro)).ToList());
        }

        /// <summary>
        /// Wraps task rows in the grid descriptor and the filter descriptor, then serializes both
        /// together as a GridTarefaViewModel.
        /// </summary>
        public string CarregarGrid(List<GridTarefa> tarefas)
        {
            // Null or empty input is replaced by one placeholder row with blank texts, zero codes,
            // MinValue dates and EmEspera status, so the grid and filter are still built from a
            // row.
            if (tarefas == null || tarefas.Count == 0)
            {
                tarefas = new List<GridTarefa>() { new GridTarefa() { Bairro = "", DataHoraFim = DateTime.MinValue, DataHoraInicio = DateTime.MinValue, Equipe = "", Fiscal = "", MacroSetor = "", QuantidadeApontamentos = 0, Regiao = "", Setor = "", Status = StatusTarefa.EmEspera, NomeStatus = "", StatusAgendamento = "", Codigo = 0, CodigoBairro = 0, CodigoEmpresa = 0, CodigoEquipe = 0, CodigoFiscal = 0, CodigoMacroSetor = 0, CodigoRegiao = 0, CodigoSetor = 0 } };
            }
            // The second argument is passed as true. Two extra button columns, Editar and Excluir,
            // each of width 30, are appended with their CSS classes.
            GridDalnolia<GridTarefa> data = new GridDalnolia<GridTarefa>(tarefas, true,
                                new ColumnsNameGridDalnolia("Editar", "Editar", "Editar", 30,
                                    FormatterDalnolia.Criar(TipoFormatterDalnolia.ButtonMetodo, null, "tag-editar icon-pencil")),
                                new ColumnsNameGridDalnolia("Excluir", "Excluir", "Excluir", 30,
                                    FormatterDalnolia.Criar(TipoFormatterDalnolia.ButtonMetodo, "X", "tag-excluir")));

            // Property names of GridTarefa offered as standard filter fields. Each string must
            // match a property for the filter to find values.
            FiltroDalnolia<GridTarefa> filtro = new FiltroDalnolia<GridTarefa>(data,
                new List<string>()
                {
                    "MacroSetor",
                    "Regiao",
                    "Setor",
                    "Bairro",
                    "Fiscal",
                    "Equipe",
                    "Status",
                    "Condicao"
                });
            // Distinct collaborator names across all rows. A row with a null Colaboradores list
            // contributes nothing.
            List<string> colaboradores = tarefas?.SelectMany(x => x.Colaboradores ?? new List<string>())?.Distinct()?.ToList();

            if (colaboradores == null)
            {
                colaboradores = new List<string>();
            }

            // Custom filter entries take an id, a label and a client template id. The opening-date
            // and end-date entries share the same period template.
            filtro.AddItemFiltroPersonalizado("CodigoTarefa", "ID Tarefa", "template-filtro-tarefa-id");
            filtro.AddItemFiltroPersonalizado("PeriodoTarefa", "Data Abertura", "template-filtro-tarefa-periodo");
            filtro.AddItemFiltroPersonalizado("PeriodoTarefaFim", "Data Término", "template-filtro-tarefa-periodo");
            filtro.AddItemFiltroCheckboxComPesquisa("Colaboradores", "Colaboradores", colaboradores);

            var gridView = new GridTarefaViewModel() { Data = data, Filtro = filtro };

            return gridView.ToJson();
        }

        /// <summary>
        /// For each cached macro-sector, loads the linked regions visible through the user's access
        /// levels. A region linked to several macro-sectors is emitted once, under the first
        /// macro-sector that reaches it. For example, region 4 under macro-sectors 1 and 2 yields a
        /// single entry for macro-sector 1.
        /// </summary>
        public string CarregarRegioes()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var macrosetores = _servico.CarregarMacroSetoresEmCache(usuario.CodigoEmpresa);
            var listaRetorno = new List<MacroSetorViewModel>();
            // Region codes already emitted; checked before each add to keep regions unique.
            var entidades = new List<int>();
            if (macrosetores != null)
            {
                macrosetores.ForEach(m =>
                {
                    var regioes = _servico.CarregarVinculacao_MacroSetor_Regiao(usuario.NivelAcessoBairros, usuario.CodigoEmpresa, m.CodigoGrupo);
                    regioes.ForEach(r =>
                    {
                        if (!entidades.Contains(r.CodigoGrupo))
                        {
                            listaRetorno.Add(new MacroSetorViewModel(m.CodigoGrupo, r));
                            entidades.Add(r.CodigoGrupo);
                        }
                    });
                });
            }
            return listaRetorno.ToJson();
        }

        [HttpGet]
        public string CarregarColaboradoresTarefa(int codigoTarefa)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Returns the collaborators of the task, scoped to the user's company.
            return _servico.CarregarColaboradoresTarefa(codigoTarefa, usuario.CodigoEmpresa).ToJson();
        }

        [HttpGet]
        public string CarregarApontamentosTarefa(int codigoTarefa)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            var result = _servico.CarregarApontamentosTarefa(codigoTarefa);

            // Per-request lookup tables keyed by service type. With 10 apontamentos spread over 2
            // service types, the subtype and measure services are called 4 times instead of 20.
            var dicSubTipoServico = new Dictionary<int, IEnumerable<SubTipoServico>>();
            var dicUnidadeMedida = new Dictionary<int, IEnumerable<Medidas>>();

            var retorno = result.Select(x =>
            {
                if (!dicSubTipoServico.ContainsKey(x.CodigoTipoServico)) dicSubTipoServico.Add(x.CodigoTipoServico, _servico.CarregarVinculacao_TipoServico_SubTipoServico(usuario.CodigoEmpresa, x.CodigoTipoServico));
                if (!dicUnidadeMedida.ContainsKey(x.CodigoTipoServico)) dicUnidadeMedida.Add(x.CodigoTipoServico, _servico.CarregarVinculacao_TipoServico_Medidas(usuario.CodigoEmpresa, x.CodigoTipoServico));

                return new TarefaApontamentoOV()
                {
                    Codigo = x.Codigo,
                    CodigoTarefa = x.CodigoTarefa,
                    CodigoTipoServico = x.CodigoTipoServico,
                    CodigoSubTipoServico = x.CodigoSubTipoServico,
                    ListaSubTipoServico = dicSubTipoServico[x.CodigoTipoServico],
                    CodigoMedida = x.CodigoMedida,
                    ListaUnidadesMedida = dicUnidadeMedida[x.CodigoTipoServico],
                    FotoApontamento = x.FotoTarefas.FirstOrDefault()?.Url,
                    Medida = x.Medida,
                    Observacao = x.Observacao,
                };
            }).OrderBy(x => x.Codigo).ToList();


            // Assigns each item its 1-based position in the Codigo order. Codes 15, 9 and 22 are
            // sorted to 9, 15, 22 and receive Index 1, 2, 3. Each parallel worker writes only its
            // own item's Index.
            retorno.AsParallel().ForAll(x => x.Index = retorno.IndexOf(x) + 1);
            return retorno.ToJson();
        }

        [HttpGet]
        public string CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // The history is loaded for the signed-in user's company.
            var result = _servico.CarregarHistoricoAlteracoesTarefa(codigoTarefa, usuario.CodigoEmpresa);

            return result.ToJson();
        }

        [HttpGet]
        public string CarregarSubTipoServicoEUnidadesMedidas(int codigoTipoServico)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var listUnidadeMedida = _servico.CarregarVinculacao_TipoServico_Medidas(usuario.CodigoEmpresa, codigoTipoServico);         
            var listSubTipoServico = _servico.CarregarVinculacao_TipoServico_SubTipoServico(usuario.CodigoEmpresa, codigoTipoServico);
            // Combines both lookups in one object whose JSON properties are listSubTipoServico and
            // listUnidadeMedida, saving the client two separate calls.
            var retorno = new { listSubTipoServico, listUnidadeMedida };

            return retorno.ToJson();
        }

        [HttpGet]
        public string CarregarTipoServicoCache()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Service types come from the service's cached list for the company.
            var listTipoServico = _servico.CarregarTiposServicosEmCache(usuario.CodigoEmpresa);
            return listTipoServico.ToJson();
        }

        [HttpGet]
        public string CarregarUnidadesMedidas(int codigoTipoServico)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var listUnidadeMedida = _servico.CarregarVinculacao_TipoServico_Medidas(usuario.CodigoEmpresa, codigoTipoServico);
            return listUnidadeMedida.ToJson();
        }

        [HttpGet]
        public string CarregarSubTipoServico(int codigoTipoServico)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Returns the sub-service types linked to the given service type.
            var listUnidadeMedida = _servico.CarregarVinculacao_TipoServico_SubTipoServico(usuario.CodigoEmpresa, codigoTipoServico);
            return listUnidadeMedida.ToJson();
        }

        [HttpGet]
        public string CarregarColaboradores()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var listColaboradores = _servico.CarregarColaboradores(usuario.CodigoEmpresa);
            return listColaboradores.ToJson();
        }

        [HttpGet]
        public string CarregarGaleriaTarefa(int codigoTarefa)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var result = _servico.CarregarFotosTarefa(usuario.CodigoEmpresa, codigoTarefa);
            return result.ToJson();
        }

        /// <summary>
        /// Builds the region view: sectors of the region visible to the user, then their
        /// neighborhoods, each annotated with demand counts, pending tasks and days since the last
        /// finished apontamento. The response passes through CompressFilter.
        /// </summary>
        [CompressFilter]
        public string CarregarBairros(int codigoRegiao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var listaRetorno = new RegiaoViewModel();
            var listBairros = new List<BairroViewModel>();
            var setores = _servico.CarregarVinculacao_Regiao_Setor(usuario.NivelAcessoBairros, usuario.CodigoEmpresa, codigoRegiao);
            if (setores != null && setores.Any())
            {
                setores.ForEach(s =>
                {
                    var bairros = _servico.CarregarVinculacao_Setor_Bairro(usuario.NivelAcessoBairros, usuario.CodigoEmpresa, s.CodigoGrupo);
                    // Each mapped neighborhood is tagged with the sector being processed.
                    var retorno = bairros.MapearListaPara<BairroViewModel>();
                    retorno.ForEach(a => a.CodigoSetor = s.CodigoGrupo);
                    // Deduplicates by Codigo, so a neighborhood shared by two sectors keeps the
                    // CodigoSetor of the first sector processed.
                    retorno = retorno.Where(b => !listBairros.Any(bairro => bairro.Codigo.Equals(b.Codigo))).ToList();
                    listBairros.AddRange(retorno);
                });
            }

            // Tasks are fetched in one call for all neighborhood codes (CodigoGrupo) and the
            // region, then split per neighborhood in memory. Demands, by contrast, cost one call
            // per neighborhood.
            var codigosBairro = listBairros.Select(x => x.CodigoGrupo).ToList();
            var listaTarefas = _servico.CarregarTarefasPorBairros(codigosBairro, codigoRegiao);

            listBairros.ForEach(b =>
            {
                var demandas = _servico.CarregarDemandasPorBairro(b.CodigoGrupo, usuario.CodigoEmpresa);
                if (demandas != null && demandas.Any())
                {
                    b.Demandas = demandas.ToList();
                    // Priorities are matched as exact strings. A value other than ALTA, MEDIA or
                    // BAIXA is counted in none of the three totals.
                    b.PrioridadeAlta = demandas.Count(x => x.Prioridade == "ALTA");
                    b.PrioridadeMedia = demandas.Count(x => x.Prioridade == "MEDIA");
                    b.PrioridadeBaixa = demandas.Count(x => x.Prioridade == "BAIXA");
                    b.TiposDemandas = new List<TipoDemanda>();

                    // Tallies demands by type. Types A, B, A produce [A: 2, B: 1], in order of
                    // first appearance.
                    foreach (var demanda in demandas)
                    {
                        var tiposDemandas = b.TiposDemandas?.Where(x => x.Tipo.Equals(demanda.TipoDemanda));

                        if (tiposDemandas != null && tiposDemandas.Any())
                        {
                            tiposDemandas.First().Quantidade++;
                        }
                        else
                            b.TiposDemandas.Add(new TipoDemanda { Quantidade = 1, Tipo = demanda.TipoDemanda });
                    }

                }

                var tarefas = listaTarefas?.Where(t => t.CodigoBairro == b.CodigoGrupo);
                // Pending means any status other than Encerrada, TerminadaNormalmente or Aprovada.
                var tarefasPendentes = tarefas?.Where(t => t.Status != StatusTarefa.Encerrada && t.Status != StatusTarefa.TerminadaNormalmente && t.Status != StatusTarefa.Aprovada);
                b.QuantidadeTarefasBairro = tarefasPendentes != null && tarefasPendentes.Any() ? tarefasPendentes.Count() : 0;

                var apontamentos = new List<TarefaApontamento>();
                // Collects apontamentos with status TerminadaNormalmente from every task of the
                // neighborhood, whatever the task's own status.
                tarefas.Where(t => t.ApontamentoTarefas != null).ForEach(t => t.ApontamentoTarefas.Where(a => a.Status == StatusTarefa.TerminadaNormalmente).ForEach(a => apontamentos.Add(a)));

                int quantidadeDias = 0;
                if (apontamentos.Any())
                {
                    // Whole days between now and the newest finished apontamento, truncated. A gap
                    // of 2.9 days gives 2. With no such apontamento the value stays 0, the same as
                    // one finished today.
                    quantidadeDias = (DateTime.Now - apontamentos.OrderByDescending(x => x.Data).FirstOrDefault().Data).Days;
                }
                b.QuantidadeDiasSemTarefa = quantidadeDias;

                // Region total of pending tasks in Agendada status, accumulated across all
                // neighborhoods.
                listaRetorno.QuantidadeTarefasAgendadas += tarefasPendentes.Count(a => a.Status == StatusTarefa.Agendada);
            });

            listaRetorno.Bairros = listBairros;

            return listaRetorno.ToJson();
        }

        [HttpGet]
        public string CarregarDadosEdicaoTarefa(int codigoBairro)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // First throws InvalidOperationException when the neighborhood is not in the company's
            // cached list.
            var bairro = _servico.CarregarBairrosEmCache(usuario.CodigoEmpresa).First(x => x.CodigoGrupo == codigoBairro);
            var bairroEdicao = new BairroEdicaoViewModel() { Codigo = bairro.Codigo, CodigoGrupo = bairro.CodigoGrupo, Descricao = bairro.Descricao };

            // Demand totals are built exactly as in CarregarBairros.
            var demandas = _servico.CarregarDemandasPorBairro(codigoBairro, usuario.CodigoEmpresa);
            if (demandas != null && demandas.Any())
            {
                bairroEdicao.Demandas = demandas.ToList();
                bairroEdicao.PrioridadeAlta = demandas.Count(x => x.Prioridade == "ALTA");
                bairroEdicao.PrioridadeMedia = demandas.Count(x => x.Prioridade == "MEDIA");
                bairroEdicao.PrioridadeBaixa = demandas.Count(x => x.Prioridade == "BAIXA");
                bairroEdicao.TiposDemandas = new List<TipoDemanda>();

                foreach (var demanda in demandas)
                {
                    var tiposDemandas = bairroEdicao.TiposDemandas?.Where(x => x.Tipo.Equals(demanda.TipoDemanda));

                    if (tiposDemandas != null && tiposDemandas.Any())
                        tiposDemandas.First().Quantidade++;
                    else
                        bairroEdicao.TiposDemandas.Add(new TipoDemanda { Quantidade = 1, Tipo = demanda.TipoDemanda });
                }

            }


            var tarefasPorBairro = _servico.CarregarTarefasPorBairro(codigoBairro);
            // Encerrada tasks are dropped here, before both the pending count and the apontamento
            // scan.
            var tarefas = tarefasPorBairro.Where(t => t.Status != StatusTarefa.Encerrada);
            // Only TerminadaNormalmente is removed in addition, so Aprovada tasks still count as
            // pending in this view, unlike CarregarBairros.
            var tarefasPendentesPePorBairro = tarefas.Where(t => t.Status != StatusTarefa.TerminadaNormalmente);

            bairroEdicao.QuantidadeTarefasBairro = tarefasPendentesPePorBairro.Count();

            var apontamentos = new List<TarefaApontamento>();
            tarefas?.Where(t => t.ApontamentoTarefas != null).ForEach(t => t.ApontamentoTarefas.Where(a => a.Status == StatusTarefa.TerminadaNormalmente).ForEach(a => apontamentos.Add(a)));

            int quantidadeDias = 0;
            if (apontamentos.Any())
            {
                // Same truncated day count as in CarregarBairros, limited to tasks that are not
                // Encerrada.
                quantidadeDias = (DateTime.Now - apontamentos.OrderByDescending(x => x.Data).FirstOrDefault().Data).Days;
            }
            bairroEdicao.QuantidadeDiasSemTarefa = quantidadeDias;

            var equipes = _servico.CarregarVinculacao_Bairro_Equipe(usuario.CodigoEmpresa, codigoBairro);

            if (equipes != null)
                bairroEdicao.Equipes = equipes.ToList();

            return bairroEdicao.ToJson();
        }

        /// <summary>
        /// Returns the teams linked to the neighborhood plus its open tasks. Tasks must match the
        /// region, the company and the user's allowed neighborhoods, and must not be Encerrada,
        /// TerminadaNormalmente or Aprovada.
        /// </summary>
        public string CarregarDetalhesBairro(int codigoBairro, int codigoRegiao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var data = new AgendamentoBairroViewModel()
            {
                Equipes = new List<Equipe>(),
            };
            var equipes = _servico.CarregarVinculacao_Bairro_Equipe(usuario.CodigoEmpresa, codigoBairro);
            if (equipes != null)
                data.Equipes = equipes.ToList();

            data.Tarefas = new List<TarefaOV>();
            var tarefas = _servico.CarregarTarefasPorBairro(codigoBairro).Where(a => a.CodigoRegiao == codigoRegiao && a.CodigoEmpresa == usuario.CodigoEmpresa && usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(a.CodigoBairro) && a.Status != StatusTarefa.Encerrada && a.Status != StatusTarefa.TerminadaNormalmente && a.Status != StatusTarefa.Aprovada);
            if (tarefas != null)
                data.Tarefas = tarefas.ToList();
            return data.ToJson();
        }

        /// <summary>
        /// Returns the inspectors who are linked both to the team and to the neighborhood, matched
        /// by CodigoGrupo. With neighborhood inspectors {2, 5} and team inspectors {1, 2}, the
        /// result is [2].
        /// </summary>
        public string CarregarFiscais(int codigoEquipe, int codigoBairro)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var fiscaisBairro = _servico.CarregarVinculacao_Bairro_Fiscal(usuario.CodigoEmpresa, codigoBairro).Select(a => a.CodigoGrupo).ToList();
            if (fiscaisBairro != null)
            {
                var fiscais = _servico.CarregarVinculacao_Equipe_Fiscal(usuario.CodigoEmpresa, codigoEquipe);
                if (fiscais != null)
                    fiscais = fiscais.Where(a => fiscaisBairro.Contains(a.CodigoGrupo)).ToList();

                return fiscais.ToJson();
            }
            return null;
        }

        /// <summary>
        /// Saves through SalvarTarefaCommon, then reloads the saved task so the client receives the
        /// reloaded task instead of the raw command result.
        /// </summary>
        [HttpPost]
        public string SalvarTarefa(TarefaOV tarefa)
        {
            var usuario = (UsuarioMembership)Membership.GetUser();
            var response = SalvarTarefaCommon(tarefa, usuario);
            // Round-trips Objeto through JSON to read it as a Tarefa and obtain its Codigo.
            var tarefaResponse = JsonConvert.DeserializeObject<Tarefa>(response.Objeto.ToJson());
            // When no code can be read, code 0 is queried and Objeto becomes whatever that lookup
            // returns, possibly null.
            var gridTarefa = _servico.CarregarTarefasPorCodigo(new List<int> { tarefaResponse?.Codigo ?? 0 }, usuario.CodigoEmpresa).FirstOrDefault();
            response.Objeto = gridTarefa;
            return response.ToJson();
        }

        /// <summary>
        /// Shared save path that mutates the incoming task before passing it to the command
        /// service. Callers rely on the status it leaves on the object.
        /// </summary>
        private RespostaComando SalvarTarefaCommon(TarefaOV tarefa, UsuarioMembership usuario)
        {
            // The company always comes from the signed-in user, never from the posted data.
            tarefa.CodigoEmpresa = usuario.CodigoEmpresa;
            var tarefaTela = _servico.CarregarTarefasPorCodigo(new List<int> { tarefa.Codigo }, usuario.CodigoEmpresa).FirstOrDefault();
            // For an existing task, the stored status replaces the posted one. The posted status
            // is used only when no stored task is found.
            tarefa.Status = tarefaTela?.Status ?? tarefa.Status;
            // Executada or TerminadaNormalmente survive only when an inspector is assigned. Every
            // other case is reset: inspector present gives Agendada, none gives EmEspera. A stored
            // Executada task with CodigoFiscal 0 becomes EmEspera, and a stored Aprovada task with
            // inspector 8 becomes Agendada.
            if (!(tarefa.Status.Equals(StatusTarefa.Executada) || tarefa.Status.Equals(StatusTarefa.TerminadaNormalmente)) || tarefa.CodigoFiscal == 0)
            {
                tarefa.Status = tarefa.CodigoFiscal > 0 ? StatusTarefa.Agendada : StatusTarefa.EmEspera;
            }

            if (tarefa.ApontamentoTarefas != null && tarefa.ApontamentoTarefas.Any())
            {
                // Fills each apontamento's measure description from the cached units. An unknown
                // code gives a null description. SingleOrDefault throws if two cached units share
                // the same CodigoGrupo.
                var listUnidadeMedida = _servico.CarregarUnidadesMedidaEmCache(usuario.CodigoEmpresa);
                tarefa.ApontamentoTarefas.ForEach(x =>
                {
                    if (x.CodigoMedida.HasValue)
                        x.DescricaoMedida = listUnidadeMedida.SingleOrDefault(y => y.CodigoGrupo == x.CodigoMedida)?.Descricao;
                });
            }

            return _servicoComando.SalvarTarefa(tarefa, usuario.CodigoUsuario);
        }

        /// <summary>
        /// Saves each task first and replaces its Codigo with the code returned by the save,
        /// keeping the old code when none can be read. The send call then receives tasks carrying
        /// the saved codes.
        /// </summary>
        [HttpPost]
        public string SalvarEnviarTarefa(List<TarefaOV> tarefas)
        {
            // The current user is fetched again for every task in the list.
            tarefas.ForEach(tarefa => tarefa.Codigo = JsonConvert.DeserializeObject<Tarefa>(this.SalvarTarefaCommon(tarefa, (UsuarioMembership)Membership.GetUser()).Objeto.ToJson())?.Codigo ?? tarefa.Codigo);
            var response = _servicoComando.EnviarTarefas(tarefas);
            return response.ToJson();
        }

        /// <summary>
        /// Runs the shared save, which may change Status. Only when the resulting status is
        /// TerminadaNormalmente is the task switched to Aprovada and saved a second time.
        /// </summary>
        [HttpPost]
        public JsonResult AprovarTarefa(TarefaOV tarefa)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            this.SalvarTarefaCommon(tarefa, usuario);

            // Under the rule in SalvarTarefaCommon, this branch needs an assigned inspector and a
            // TerminadaNormalmente status that is stored, or posted for a new task.
            if (tarefa.Status.Equals(StatusTarefa.TerminadaNormalmente))
            {
                tarefa.Status = StatusTarefa.Aprovada;
                // The measure descriptions are filled again before the second save, exactly as in
                // SalvarTarefaCommon.
                var listUnidadeMedida = _servico.CarregarUnidadesMedidaEmCache(usuario.CodigoEmpresa);
                tarefa.ApontamentoTarefas?.ForEach(x =>
                {
                    if (x.CodigoMedida.HasValue)
                        x.DescricaoMedida = listUnidadeMedida.SingleOrDefault(y => y.CodigoGrupo == x.CodigoMedida)?.Descricao;
                });

                var response = _servicoComando.SalvarTarefa(tarefa, usuario.CodigoUsuario);
                response.Objeto = JsonConvert.DeserializeObject<Tarefa>(response.Objeto.ToJson());
                return Json(response, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // The first save has already gone through the command service by the time this
                // failure response is returned.
                return Json(new RespostaComando { Sucesso = false, MensagemErro = "Erro ao aprovar a tarefa." }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Sends the tasks as received, without the status and description handling of
        /// SalvarTarefaCommon.
        /// </summary>
        public string EnviarTarefas(List<TarefaOV> tarefas)
        {
            var response = _servicoComando.EnviarTarefas(tarefas);
            return response.ToJson();
        }

        [HttpPost]
        public string ExcluirTarefa(int codigoTarefa)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Deletes only when the task exists for the user's company and its neighborhood is in
            // the user's access list. Otherwise it returns an empty string without calling the
            // command service.
            var tarefa = _servico.CarregarGridTarefaPorCodigo(codigoTarefa, usuario.CodigoEmpresa);
            if (tarefa == null || !usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(tarefa.CodigoBairro))
                return string.Empty;
            var result = _servicoComando.ExcluirTarefa(codigoTarefa);
            if (result != null)
                return result.ToJson();
            else return string.Empty;
        }


        [HttpGet]
        public string CarregarDetalheTarefa(int codigoApontamento)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // Looks up task detail by apontamento code, scoped to the user's company.
            var result = _servico.CarregarDetalheTarefa(codigoApontamento, usuario.CodigoEmpresa);
            return result.ToJson();
        }

        public ActionResult RelatorioTarefa(string tarefas)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The tarefas string is handed unchanged to the report query.
            var result = _servico.CarregarRelatorioTarefas(tarefas, usuario.CodigoEmpresa);
            return View(result);
        }

        [HttpGet]
        public string CarregarApontamentosPorTarefa(int codigoTarefa, int codigoSetor)
        {
            // No user or company is read here; the service receives only the task and sector
            // codes.
            var result = _servico.CarregarApontamentosTarefa(codigoTarefa, codigoSetor);
            return result.ToJson();
        }

        [HttpGet]
        public ExcelResult RelatorioTarefaExcel(string tarefas)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var result = _servico.CarregarRelatorioTarefasExcel(usuario.CodigoEmpresa, tarefas);
            if (result != null && result.Any())
            {
                // Rows become a DataTable and then semicolon-separated CSV text, which ExcelResult
                // carries in XmlStream.
                var dataTable = result.ToDataTable();
                var csv = dataTable.ToCSV(";");
                // The file name embeds the current time as day, month, year, hour and minute with
                // no separators.
                var titulo = $"RelatorioTarefas_{DateTime.Now.ToString("ddMMyyyyHHmm")}.csv";

                return new ExcelResult()
                {
                    Arquivo = titulo,
                    XmlStream = csv
                };
            }
            // Returns null when the report has no rows.
            return null;
        }

        public string CarregarTarefasPorEntidade(int codigoGrupo, string tipoForma)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            IEnumerable<TarefaOV> tarefas = new List<TarefaOV>();
            // Maps the client's lowercase shape name to TipoForma. Any other string leaves the
            // empty list, so both counts come back as 0.
            switch (tipoForma)
            {
                case "macro":
                    tarefas = _servico.CarregarTarefasPorEntidade(codigoGrupo, TipoForma.MacroSetor, usuario.CodigoEmpresa);
                    break;
                case "regiao":
                    tarefas = _servico.CarregarTarefasPorEntidade(codigoGrupo, TipoForma.Regiao, usuario.CodigoEmpresa);
                    break;
                case "setor":
                    tarefas = _servico.CarregarTarefasPorEntidade(codigoGrupo, TipoForma.Setor, usuario.CodigoEmpresa);
                    break;
                case "bairro":
                    tarefas = _servico.CarregarTarefasPorEntidade(codigoGrupo, TipoForma.Bairro, usuario.CodigoEmpresa);
                    break;
            }
            var result = new DetalhesTarefaViewModel();
            if (tarefas != null)
            {
                result.QuantidadeAgendadas = tarefas.Count(a => a.Status == StatusTarefa.Agendada);
                // "Andamento" (in progress) is counted from Executada status.
                result.QuantidadeAndamento = tarefas.Count(a => a.Status == StatusTarefa.Executada);
                return result.ToJson();
            }
            else return null;
        }

        [HttpPost]
        public string CarregarTarefasPorCodigo(List<int> codigosTarefas)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var tarefas = _servico.CarregarTarefasPorCodigo(codigosTarefas, usuario.CodigoEmpresa);
            // Returns null instead of an empty JSON array when nothing is found.
            if (tarefas != null && tarefas.Any()) return tarefas.ToJson();
            else return null;
        }


        /// <summary>
        /// Logos live at PathLogos/&lt;company code&gt;/&lt;user code&gt;/logo.png. A request
        /// without a file is treated as either "keep current" or "reset to default", depending on
        /// possuiFoto.
        /// </summary>
        [HttpPost]
        public string SalvarLogo(HttpPostedFileBase logo, bool possuiFoto = false)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var pathLogos = ConfigurationManager.AppSettings["PathLogos"];
            var pathEmpresa = System.IO.Path.Combine(pathLogos, usuario.CodigoEmpresa.ToString());
            var pathLogoUsuario = System.IO.Path.Combine(pathEmpresa, usuario.CodigoUsuario.ToString());
            if (logo == null)
            {
                return VerificarAlteracaoLogo(possuiFoto, pathLogoUsuario);
            }
            // Creates the company and user folders on the first upload.
            if (!System.IO.Directory.Exists(pathLogoUsuario))
            {
                System.IO.Directory.CreateDirectory(pathLogoUsuario);
            }
            string caminhoLogo = System.IO.Path.Combine(pathLogoUsuario, "logo.png");
            logo.SaveAs(caminhoLogo);

            return new RespostaComando()
            {
                Sucesso = true,
                MensagemSucesso = "Logo salva com sucesso!"
            }.ToJson();
        }

        /// <summary>
        /// possuiFoto true means the client kept its current logo, so nothing on disk changes.
        /// False deletes the user's logo.png so the default logo applies. Both paths report
        /// success, even when no file existed.
        /// </summary>
        private string VerificarAlteracaoLogo(bool possuiFoto, string path)
        {
            if (possuiFoto)
                return new RespostaComando()
                {
                    Sucesso = true,
                    MensagemSucesso = "Nenhuma alteração na logo!"
                }.ToJson();

            var pathLogoUsuario = System.IO.Path.Combine(path, "logo.png");
            if (System.IO.File.Exists(pathLogoUsuario))
            {
                System.IO.File.Delete(pathLogoUsuario);
            }
            return new RespostaComando()
            {
                Sucesso = true,
                MensagemSucesso = "Logo personalizada redefinida para a logo padrão!"
            }.ToJson();
        }

        #endregion

    }
}
