/*
 * Serves the RD editor screens over ASP.NET MVC. Page actions return views and pass codes to them
 * through ViewBag, while data actions return JSON strings built with ToJson from the query service
 * (_servico), the command service (_servicoComando) or the common service (_comumServico). Most
 * actions first read the signed-in user from Membership as UsuarioMembership, and the service
 * calls are scoped by that user's company code, user code or name. The grid filter is stored per
 * user through the query service. AplicarFiltro and LimparFiltro change it and then call
 * CarregarGridEditorRdPaginado, which reads the stored filter back. Many data actions return an
 * empty string when nothing is found, so the client has to treat an empty body as "no data".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Area.EditorRD.ViewModel;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.EditorRD.Contratos.Aplicacao;
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.Comando;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Json;

namespace Area.EditorRD.Controllers
{
    public class EditorRDController : Controller
    {
        private readonly IEditorRDConsultaServico _servico;
        private readonly IEditorRDComandoServico _servicoComando;
        private readonly IComumConsultaServico _comumServico;
        /// <summary>
        /// Allowed page sizes for the RD grid. CarregarGridEditorRdPaginado rejects any other take,
        /// and the list is also sent to the client inside the grid view models so it can offer the
        /// same choices.
        /// </summary>
        private static List<int> LISTA_TAKES = new List<int> { 10, 20, 30, 40, 50 };

        public EditorRDController(IEditorRDConsultaServico servico, IEditorRDComandoServico servicoComando, IComumConsultaServico comumServico)
        {
            _servicoComando = servicoComando;
            _servico = servico;
            _comumServico = comumServico;
        }

        /// <summary>
        /// Index é o módulo principal do Editor de RDs
        /// Módulos secundários: Configurações, módulo de Edição de RD, Coberturas, Planejamento, Área Manual e Encerramento
        /// </summary>
        public ActionResult Index()
        {
            // Clears the user's stored filter before the main page renders. The grid JSON that
            // LimparFiltro builds is thrown away here; only the side effect of clearing the filter
            // matters.
            LimparFiltro();
            return View();
        }

        /// <summary>
        /// Módulo de Edição de RD
        /// </summary>
        public ActionResult EdicaoRD(int? codigo, TipoOrigem origem = TipoOrigem.Todos)
        {
            // Defaults of 0 tell the view that there is no RD to open.
            ViewBag.Codigo = 0;
            ViewBag.Origem = 0;

            if (codigo > 0 && origem != TipoOrigem.Todos)
            {
                ViewBag.Codigo = codigo;
                // GetHashCode on an enum whose underlying type is int gives its numeric value, so
                // the view receives a number rather than the enum name.
                ViewBag.Origem = origem.GetHashCode();
            }

            return View();
        }

        /// <summary>
        /// Carregar informações para o preenchimento do Módulo de Edição de RD
        /// </summary>
        [HttpGet]
        public string CarregarEdicaoRD(int codigo, TipoOrigem origem = TipoOrigem.Todos)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var item = _servico.CarregarRDEdicao(usuario.CodigoEmpresa, codigo, origem);
            // Returns an empty string, not JSON, when the service finds no RD for this company and
            // code.
            return item != null ? item.ToJson() : string.Empty;
        }

        /// <summary>
        /// Carregar informações para o preenchimento do Módulo de Edição de Modelo
        /// </summary>
        [HttpGet]
        public string CarregarEdicaoMOdelo(int codigo)
        {
            var origem = TipoOrigem.Todos;
            var usuario = Membership.GetUser() as UsuarioMembership;
            var item = _servico.CarregarRDEdicao(usuario.CodigoEmpresa, codigo, origem);
            if (item != null)
                return item.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Módulo de Visualização de RD
        /// </summary>
        public ActionResult VisualizarRD(int codigo, TipoOrigem origem = TipoOrigem.Todos)
        {
            // Unlike EdicaoRD, this passes the code and origin on without checking them.
            ViewBag.Codigo = codigo;
            ViewBag.Origem = origem.GetHashCode();

            return View();
        }

        /// <summary>
        /// Carregar informações para o preenchimento do Módulo de Visualização de RD
        /// </summary>
        [HttpGet]
        public string CarregarVisualizacaoRD(int codigo, TipoOrigem origem = TipoOrigem.Todos)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var item = _servico.CarregarVisualizacaoRD(usuario.CodigoEmpresa, codigo, origem);

            if (item != null)
            {
                // Flattens the grouped pointings into one array in group order and links each item
                // to the next one, so the links cross group boundaries. With 3 items, items 0 and
                // 1 are linked to items 1 and 2. Item 2 gets DateTime.MinValue formatted as
                // "HH:mm:ss", which is "00:00:00". An empty array skips the loop.
                var apontamentos = item.Apontamentos.SelectMany(c => c.Apontamentos).ToArray();
                var apontamentosCount = apontamentos.Count();
                for (int i = 0; i < apontamentosCount; i++)
                {
                    if (i == (apontamentosCount - 1))
                        apontamentos[i].DiferencaTempo = DateTime.MinValue.ToString("HH:mm:ss");
                    else
                        apontamentos[i].PassarReferenciaProximo(apontamentos[i + 1]);
                }

                // The successful result is wrapped in RespostaComando so the client can branch on
                // Sucesso instead of testing for an empty body.
                return new RespostaComando() { Objeto = item, Sucesso = true }.ToJson();
            }
            else
                return new RespostaComando() { Sucesso = false, MensagemErro = "Ocorreu algum erro inesperado!" }.ToJson();
        }

        /// <summary>
        /// Validar se a origem informada corresponde à origem do setor realizado
        /// </summary>
        [HttpGet]
        public string ValidarRD(int codigo, TipoOrigem origem = TipoOrigem.Todos)
        {
            var setorRealizado = _servico.CarregarDetalheSetorRealizado(codigo, origem);
            setorRealizado.Validado = setorRealizado.Origem == origem;

            return setorRealizado.ToJson();
        }

        /// <summary>
        /// Módulo de Relatório Resumido
        /// </summary>
        public ActionResult Relatorio()
        {
            return View();
        }

        /// <summary>
        /// Módulo de Configurações
        /// </summary>
        public ActionResult Configuracoes()
        {
            return View();
        }

        /// <summary>
        /// Módulo de Cadastro de Modelo
        /// </summary>
        public ActionResult CadastroModeloRD(int? codigo)
        {
            ViewBag.Codigo = 0;
            ViewBag.Origem = 0;

            // Only the code is set here; Origem stays 0 because models have no origin.
            if (codigo > 0)
                ViewBag.Codigo = codigo;

            return View();
        }

        /// <summary>
        /// Módulo de Listagem de Modelos RDs
        /// </summary>
        public ActionResult ListagemModeloRD()
        {
            return View();
        }

        public string ExcluirRD(int codigoSetorManual)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // The command service returning null means the deletion failed without a response.
            // That case is logged and turned into an error object below.
            var resposta = _servicoComando.ExcluirRD(codigoSetorManual, usuario.CodigoUsuario);

            if (resposta == null)
            {
                var exception = new Exception($"Problema na exclusão de RD Codigo [{codigoSetorManual}], verificar Elmah no ServidorDados!");
                Logger.Error(exception);
                // Returns a JSON object with IsSucesso false, the message and the exception, so
                // the client receives an object rather than an empty string.
                return new RespostaComandoGenerico<Exception>()
                {
                    IsSucesso = false,
                    Mensagem = exception.Message,
                    Resposta = exception
                }.ToJson();
            }

            return resposta.ToJson();
        }

        /// <summary>
        /// RD Original que será usado em Duas Telas!
        /// </summary>
        public ActionResult RDOriginal(int codigo, TipoOrigem origem)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Loads by vehicle and applies the same next-item linking as CarregarVisualizacaoRD.
            // The model passed to the view can still be null when nothing is found.
            var item = _servico.CarregarApontamentosPorVeiculo(codigo, usuario.CodigoEmpresa, origem);

            if (item != null)
            {
                var apontamentos = item.Apontamentos.SelectMany(c => c.Apontamentos).ToArray();
                var apontamentosCount = apontamentos.Count();
                for (int i = 0; i < apontamentosCount; i++)
                {
                    if (i == (apontamentosCount - 1))
                        apontamentos[i].DiferencaTempo = DateTime.MinValue.ToString("HH:mm:ss");
                    else
                        apontamentos[i].PassarReferenciaProximo(apontamentos[i + 1]);
                }
            }
            return View(item);
        }

        /// <summary>
        /// Carregar informações do Grid em questão. Filtrar e Ordenar
        /// </summary>
        public string CarregarGridEditorRdPaginado(int take, int skip, TiposOrdenacaoGrid ordenacao = TiposOrdenacaoGrid.DataExecucao, bool asc = false)
        {
            // Any page size outside LISTA_TAKES gets an empty string. For example, take=25 returns
            // "" without touching the services.
            if (LISTA_TAKES.Contains(take))
            {
                var usuario = Membership.GetUser() as UsuarioMembership;
                // The filter comes from the per-user cache that AplicarFiltro writes and
                // LimparFiltro clears.
                var filtro = _servico.CarregarFiltroCache(usuario.CodigoUsuario);

                if (filtro == null)
                {
                    // With no stored filter, the default starts at this moment one day ago and
                    // enables every status flag.
                    filtro = new ObjetoFiltro
                    {
                        DataExecucao = DateTime.Now.AddDays(-1),
                        Finalizada = true,
                        Homologada = true,
                        NaoHomologada = true,
                        Reprovada = true,
                        NaoReprovada = true,
                        ExisteFiltro = true
                    };
                }

                // Unchecking all four approval and rejection flags counts as no restriction, so
                // all four are turned back on. Finalizada is not part of this rule.
                if (!filtro.Homologada && !filtro.NaoHomologada && !filtro.Reprovada && !filtro.NaoReprovada)
                {
                    filtro.Homologada = true;
                    filtro.NaoHomologada = true;
                    filtro.Reprovada = true;
                    filtro.NaoReprovada = true;
                }

                var resultado = _servico.CarregarRelatoriosDiarios(usuario.CodigoEmpresa, take, skip, filtro, ordenacao, asc, usuario.CodigoUsuario);
                // Supplies the fleet, plate and sector names and their codes for the checkbox
                // filters below.
                var listaFrotas = _servico.CarregarItensFiltro(usuario.CodigoUsuario, usuario.CodigoEmpresa);

                // Describes which filters the client grid shows and the template used for each
                // one. The values themselves come from the cached filter used above.
                var filtrosGrid = new FiltroDalnolia();
                filtrosGrid.AddItemFiltroPersonalizado("NumeroRD", "Nº da RD", "template-filtro-controle");
                filtrosGrid.AddItemFiltroPersonalizado("DataExecucao", "Data da RD", "template-filtro-data2");
                filtrosGrid.AddItemFiltroCheckboxComPesquisa("Frota", "Frota", listaFrotas.Frota, listaFrotas.FrotaCod);
                filtrosGrid.AddItemFiltroCheckboxComPesquisa("Placa", "Placa", listaFrotas.Placa, listaFrotas.PlacaCod);
                filtrosGrid.AddItemFiltroCheckboxComPesquisa("Setor", "Setor", listaFrotas.Setor, listaFrotas.SetorCod);
                filtrosGrid.AddItemFiltroPersonalizado("Finalizada", "Finalizada", "template-filtro-finalizada");
                filtrosGrid.AddItemFiltroPersonalizado("Homologada", "Homologada", "template-filtro-homologada");

                // An empty result keeps Grid null and QuantidadeTotal 0.
                var viewModel = new GridRDViewModel() { ListaTakes = LISTA_TAKES, Grid = null, Filtro = filtrosGrid, QuantidadeTotal = 0 };

                if (resultado != null && resultado.Grid.Count > 0)
                {
                    #region PONTO DE GAMBIARRA! :)
                    // Removendo Item duplicado quando existe regras de Acerto de RD Automatica!
                    List<RDItemGrid> itensRemover = new List<RDItemGrid>();
                    // Groups rows by Codigo. In each duplicated group, rows with TipoOrigem
                    // Automatica and Origem "Automatica" are counted. If every row is of that
                    // kind, only the first row is kept. Otherwise all automatic rows are removed.
                    // Example: code 7 with [Auto, Auto, Manual] keeps Manual, and code 8 with
                    // [Auto, Auto] keeps the first Auto. A group with no automatic rows stays
                    // unchanged.
                    resultado.Grid.GroupBy(x => x.Codigo)
                                  .Where(x => x.Count() > 1)
                                  .Select(x => new { Key = x.Key, Itens = x.ToList() })
                                  .ToList()
                                  .ForEach(x =>
                                  {
                                      if (x.Itens.Count() > 1)
                                      {
                                          var countAutomatica = x.Itens.Count(c => c.TipoOrigem == TipoOrigem.Automatica && c.Origem.Equals("Automatica"));

                                          // countAutomatica cannot exceed the group size, so this
                                          // branch runs only when the whole group is automatic.
                                          if (x.Itens.Count() <= countAutomatica)
                                          {
                                              for (int i = 1; i < x.Itens.Count(); i++)
                                                  itensRemover.Add(x.Itens[i]);
                                          }
                                          else
                                              itensRemover.AddRange(x.Itens.Where(c => c.TipoOrigem == TipoOrigem.Automatica && c.Origem.Equals("Automatica")));
                                      }
                                  });

                    // Only rows on the current page are deduplicated. The total is reduced by this
                    // page's removals alone, and the page can end up shorter than take.
                    itensRemover.ForEach(x => resultado.Grid.Remove(x));
                    resultado.Quantidade = resultado.Quantidade - itensRemover.Count;
                    #endregion

                    var grid = new GridDalnolia<RDItemGrid>(resultado.Grid);

                    viewModel.Grid = grid;
                    viewModel.QuantidadeTotal = resultado.Quantidade;
                }
                return viewModel.ToJson();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Carregar informações do Grid de Modelos
        /// </summary>
        public string CarregarGridModelos(int take, int skip, bool useTakeSkip)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var resultado = _servico.CarregarModelosItemGrid(usuario.CodigoEmpresa, take, skip, useTakeSkip);

            // A null result becomes an empty grid with a total of 0, so the client always receives
            // a grid.
            var grid = new GridDalnolia<ModeloRDItemGrid>(resultado?.Grid ?? new List<ModeloRDItemGrid>());

            var viewModel = new ModuloListagemModeloViewModel()
            {
                Grid = grid,
                ListaTakes = LISTA_TAKES,
                QuantidadeTotal = (resultado != null) ? resultado.Quantidade : 0
            };

            return viewModel.ToJson();
        }

        /// <summary>
        ///  Excluir Modelo RD
        /// </summary>
        [HttpPost]
        public string ExcluirModelo(int codigoSetorManual)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Loads every model of the user's company (useTakeSkip false) to confirm the code
            // belongs to that company. "!= true" returns an empty string when the result is null,
            // the grid is null or the code is absent.
            if (_servico.CarregarModelosItemGrid(usuario.CodigoEmpresa, 0, 0, false)?.Grid?.Any(x => x.Codigo == codigoSetorManual) != true)
                return string.Empty;

            // A null command response also yields an empty string.
            return _servicoComando.RemoverModeloRD(codigoSetorManual)?.ToJson() ?? string.Empty;
        }

        /// <summary>
        /// Carregar Veículos da empresa
        /// </summary>
        [HttpGet]
        public string CarregarVeiculos()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var resposta = _servico.CarregarVeiculos(usuario.CodigoEmpresa);
            // Both a null list and an empty list give an empty string.
            if (resposta != null && resposta.Any())
                return resposta.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Carregar Funções da Macro Atividade
        /// </summary>
        [HttpGet]
        public string CarregarFuncoes(int codigoMacro)
        {
            var resposta = _servico.CarregarFuncoes(codigoMacro);
            if (resposta != null && resposta.Any())
                return resposta.OrderBy(x => x.Descricao).ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Carregar Atividades da Macro Atividade por posição
        /// </summary>
        [HttpGet]
        public string CarregarAtividadesPorPosicao(int codigoMacro, string posicao)
        {
            var resposta = _servico.CarregarAtividadesPorPosicao(codigoMacro, posicao);
            if (resposta != null && resposta.Any())
                return resposta.OrderBy(x => x.Descricao).ToJson();
            else
                return string.Empty.ToJson();
        }

        /// <summary>
        /// Carregar ViewModel do Módulo de Edição de RD
        /// </summary>
        [HttpGet]
        public string CarregarModuloEdicaoRD()
        {
            // The view model is built with its defaults on each call, without any service data.
            return new ModuloEdicaoViewModel().ToJson();
        }

        /// <summary>
        /// Carregar ViewModel do Módulo de Configurações
        /// </summary>
        [HttpGet]
        public string CarregarModuloConfiguracoesRD()
        {
            return new ModuloConfiguracoesViewModel().ToJson();
        }

        /// <summary>
        /// Carregar ViewModel do Módulo de Cadastro de Modelo
        /// </summary>
        [HttpGet]
        public string CarregarModuloCadastroModeloRD()
        {
            return new ModuloCadastroModeloViewModel().ToJson();
        }

        /// <summary>
        /// Carregar ViewModel do Módulo de Listagem de Modelos
        /// </summary>
        public string CarregarModuloListagemModeloRD()
        {
            return new ModuloListagemModeloViewModel().ToJson();
        }

        /// <summary>
        /// Buscar opções do checkbox Operação
        /// </summary>
        [HttpGet]
        public string CarregarOperacao()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Operations of the user's company are sorted by Descricao. No null check is made
            // before sorting.
            return _servico.CarregarOperacoes(usuario.CodigoEmpresa).OrderBy(x => x.Descricao).ToJson();
        }

        /// <summary>
        /// Buscar opções do checkbox Macro Atividade
        /// </summary>
        [HttpGet]
        public string CarregarMacros(int codigoOperacao, bool todas = false)
        {
            return _servico.CarregarMacros(codigoOperacao, todas).OrderBy(x => x.Descricao).ToJson();
        }

        /// <summary>
        /// Recuperar RD Manual para seu estado inicial "Original"
        /// </summary>
        [HttpPost]
        public string RecuperarRdOriginalManual(int codigoSetorManual)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // A failed recovery returns an empty string and drops the failure details.
            var resposta = _servicoComando.RecuperarRdOriginal(codigoSetorManual, usuario.CodigoUsuario, usuario.NomeDoUsuario);
            if (resposta.IsSucesso)
                return resposta.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Aplicar Filtro
        /// </summary>
        [HttpPost]
        public string AplicarFiltro(ObjetoFiltro filtro)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // On success, this returns the first page of 10 rows ordered by DataExecucao in
            // descending order (asc defaults to false), read back with the filter just stored.
            if (_servico.AplicarFiltroRD(filtro, usuario.CodigoUsuario))
                return CarregarGridEditorRdPaginado(10, 0);
            else
                return string.Empty;
        }

        /// <summary>
        /// LimparFiltro
        /// </summary>
        [HttpGet]
        public string LimparFiltro()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // On success, the first page is rebuilt after the stored filter has been cleared.
            if (_servico.LimparFiltro(usuario.CodigoUsuario))
                return CarregarGridEditorRdPaginado(10, 0);
            else
                return string.Empty;
        }

        [HttpPost]
        public string SalvarRD(RDSetorManual rdManual)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The company, user code and name of the signed-in user are passed along with the RD.
            // A null response becomes an empty string.
            var resposta = _servicoComando.SalvarApontamento(rdManual, usuario.CodigoEmpresa, usuario.CodigoUsuario, usuario.NomeDoUsuario);

            if (resposta != null)
                return resposta.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// GerarCodigoUnico
        /// </summary>
        [HttpGet]
        public string GerarCodigoUnicoPorRD(int codigoVeiculo, DateTime dataExecucao)
        {
            // The code is generated from the vehicle and execution date.
            return _servico.GerarCodigoUnicoPorRD(codigoVeiculo, dataExecucao).ToJson();
        }
        public string CalculaTempo(TimeSpan hora, TimeSpan horaAnterior, string id, string idAnterior)
        {
            // A time earlier than the previous one is invalid. mudarFoco and mudarClass tell the
            // client which field to focus and which one to mark.
            if (hora < horaAnterior)
            {
                return new { valido = false, mensagem = "Hodometro incorreto!", mudarFoco = id, mudarClass = idAnterior }.ToJson();
            }

            else
            {
                // Example: hora 08:30 and horaAnterior 08:10 give a tempo of 00:20. Equal times
                // give zero and are still valid.
                TimeSpan periodo = hora - horaAnterior;

                return new { tempo = periodo, mudarFoco = id, mudarClass = idAnterior, success = true }.ToJson();
            }
        }

        public string OrdemCronologica(DateTime data, DateTime dataProximo, string id, string idProximo)
        {
            // Only a strictly later data counts as out of order, so equal timestamps pass with a
            // periodo of zero.
            if (data > dataProximo)
            {
                return new { valido = false, mensagem = "Ordem cronológica incorreta!", mudarFoco = id, mudarClass = idProximo }.ToJson();
            }

            else
            {
                // Example: data 10:00 and dataProximo 10:45 give a periodo of 00:45.
                TimeSpan periodo = dataProximo - data;

                return new { mudarFoco = id, mudarClass = idProximo, success = true, periodo = periodo }.ToJson();
            }
        }

        /// <summary>
        /// CarregarMacroArvore
        /// </summary>
        [HttpGet]
        public string CarregarMacroArvore(int codigoMacro)
        {
            // The tree is sorted by Descricao before serialization.
            return _servico.CarregarMacroArvore(codigoMacro).OrderBy(x => x.Descricao).ToJson();
        }

        /// <summary>
        /// Salvar Configuração
        /// </summary>
        [HttpPost]
        public string SalvarConfiguracao(ConfiguracaoRD config)
        {
            // A null response from the command service gives an empty string.
            var resposta = _servicoComando.SalvarConfiguracao(config);
            if (resposta != null)
                return resposta.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Carregar Grid Configuracoes
        /// </summary>
        [HttpGet]
        public string CarregarGridConfiguracoes()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // Every configuration of the user's company fills the grid, without paging.
            var configuracoes = _servico.CarregarConfiguracoes(usuario.CodigoEmpresa);

            var viewModel = new GridConfiguracoesViewModel()
            {
                Grid = new GridDalnolia<ConfiguracaoRD>(configuracoes)
            };

            return viewModel.ToJson();
        }
        /// <summary>
        /// Carregar Configuracoes da Macro Atividade
        /// </summary>
        [HttpGet]
        public string CarregarConfiguracoes(int codigoMacro)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            var configuracoes = _servico.CarregarConfiguracoes(usuario.CodigoEmpresa);

            // All company configurations are loaded and then filtered in memory by macro.
            return configuracoes.Where(x => x.CodigoMacro == codigoMacro).ToJson();
        }

        [HttpGet]
        public string CarregarPeriodoSetor(int codigoOperacao, string setor, string regional)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var periodos = _comumServico.CarregarPeriodos(usuario.CodigoEmpresa);
            // The sector code is resolved from the sector and regional names. The first period
            // matching both the operation and that sector is used, and no match gives an empty
            // string.
            var codigoSetor = _servico.CarregarCodigoSetor(setor, regional);

            var periodo = periodos.FirstOrDefault(x => x.CodigoOperacao == codigoOperacao && x.CodigoSetor == codigoSetor);

            if (periodo != null)
                return periodo.ToJson();

            return string.Empty;
        }

        [HttpGet]
        public string CarregarModelo(int codigo)
        {
            var modelo = _servico.CarregarModelo(codigo);
            // No null check; whatever the service returns is serialized.
            return modelo.ToJson();
        }

        [HttpGet]
        public string CarregarModeloRD(int codigo)
        {
            var modelo = _servico.CarregarModeloRD(codigo);
            return modelo.ToJson();
        }

        [HttpPost]
        public string SalvarModeloRD(ModeloRDEdicao modelo)
        {
            var resposta = _servicoComando.SalvarModeloRD(modelo);
            // A null save response becomes an empty string.
            return resposta?.ToJson() ?? string.Empty;
        }

        [HttpGet]
        public string CarregarPeriodoSetorRealizado(int codigoOperacao, int codigoSetorRealizado)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var periodos = _comumServico.CarregarPeriodos(usuario.CodigoEmpresa);
            // Same lookup as CarregarPeriodoSetor, but the sector code is resolved from the
            // realized-sector code.
            var codigoSetor = _servico.CarregarCodigoSetor(codigoSetorRealizado);

            var periodo = periodos.FirstOrDefault(x => x.CodigoOperacao == codigoOperacao && x.CodigoSetor == codigoSetor);

            if (periodo != null)
                return periodo.ToJson();

            return string.Empty;
        }

        /// <summary>
        /// Carregar ViewModel do Módulo de Visualização de RD
        /// </summary>
        [HttpGet]
        public string CarregarModuloVisualizacaoRD()
        {
            return new ModuloVisualizacaoViewModel().ToJson();
        }

        /// <summary>
        /// Homologar RD
        /// </summary>
        [HttpPost]
        public string HomologarRD(int codigo, TipoOrigem origem, bool homologado)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The user code and name go with the approval so the command service receives who made
            // the change.
            var resposta = _servicoComando.HomologarRD(codigo, origem, homologado, usuario.CodigoUsuario, usuario.NomeDoUsuario);

            if (resposta != null)
                return resposta.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Reprovar RD
        /// </summary>
        [HttpPost]
        public string ReprovarRD(int codigo, TipoOrigem origem, bool reprovado, bool homologado)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The current homologado flag is passed along with the rejection flag.
            var resposta = _servicoComando.ReprovarRD(codigo, origem, reprovado, usuario.CodigoUsuario, usuario.NomeDoUsuario, homologado);

            if (resposta != null)
                return resposta.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Homologar RDs em Massa
        /// </summary>
        [HttpPost]
        public string HomologarEmMassa(List<RDHomolog> rds)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The whole list is handled in one command call together with the user's code and
            // name.
            var resposta = _servicoComando.HomologarEmMassa(rds, usuario.CodigoUsuario, usuario.NomeDoUsuario);

            if (resposta != null)
                return resposta.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Carregar histórico do RD Manual
        /// </summary>
        [HttpGet]
        public string CarregarHistoricoRD(int codigoSetorManual)
        {
            // A null history gives an empty string.
            var resposta = _servico.CarregarHistoricoRD(codigoSetorManual);

            if (resposta != null)
                return resposta.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Carregar histórico do RD Automática
        /// </summary>
        [HttpGet]
        public string CarregarHistoricoRDAutomatica(int codigoSetorRealizado)
        {
            var resposta = _servico.CarregarHistoricoRDAutomatica(codigoSetorRealizado);

            if (resposta != null)
                return resposta.ToJson();
            else
                return string.Empty;
        }

        /// <summary>
        /// Recuperar RD Original Automática
        /// </summary>
        [HttpPost]
        public string RecuperarRdOriginalAutomatica(int codigoSetorRealizado)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // Same rule as the manual recovery: only a successful response is returned.
            var retorno = _servicoComando.RecuperarRdOriginalAutomatica(codigoSetorRealizado, usuario.CodigoUsuario, usuario.NomeDoUsuario);
            if (retorno.IsSucesso)
                return retorno.ToJson();
            else
                return string.Empty;
        }

        [HttpGet]
        public string CarregarHodometroHorimetro(int codigoVeiculo, DateTime data)
        {
            // The service already returns a string, so it is sent as-is without ToJson.
            return _servico.CarregarHodometroHorimetro(codigoVeiculo, data);
        }


    }
}
