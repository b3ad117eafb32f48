/*
 * Serves the demand screen: one action returns the main view, and the other endpoints mostly
 * return JSON strings for the grid and its filters, lookup lists, map layers and shapes, vehicle
 * positions and history, and they save, approve or delete demands. Nearly every endpoint reads the
 * current user from Membership as UsuarioMembership and scopes its query by that user's
 * CodigoEmpresa. The constructor fills the user's NivelAcessoBairros once when it is empty; grid,
 * layer and delete endpoints then keep only records whose bairro, setor, região or macro-setor
 * code appears in that list. Reads go through _servico and writes through _servicoComando.
 */
using Area.Comum.Models;
using Area.Comum.MetodosExtensao;
using Area.Comum.Util;
using Area.DemandaTarefa.Action;
using Area.DemandaTarefa.Models;
using Area.DemandaTarefa.ViewModel;
using Aplicacao.Geral;
using Aplicacao.Geral.Componente.Estrutura;
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using AutoMapper;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Contratos.Aplicacao;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.Extensions;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Aplicacao;
using InfraEstrutura.Geral;
using Microsoft.AspNet.SignalR.Infrastructure;
using Unity;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Security;

namespace Area.DemandaTarefa.Controllers
{
    public class DemandaController : Controller
    {
        /// <summary>
        /// Query service behind every read in this controller, including the access-level load done
        /// in the constructor.
        /// </summary>
        private readonly IDemandaTarefaConsultaServico _servico;
        /// <summary>
        /// Command service, used only for writes: saving and approving demands (both through
        /// SalvarDemanda), deleting demands and changing photo visibility.
        /// </summary>
        private readonly IDemandaTarefaComandoServico _servicoComando;

        /// <summary>
        /// Cache holding the general configuration per empresa; only Index reads it, to get the map
        /// key.
        /// </summary>
        private readonly ICache cache;

        /// <summary>
        /// Runs each time the controller is built, so the AutoMapper registration and the
        /// access-level check below happen before any action.
        /// </summary>
        public DemandaController(IDemandaTarefaConsultaServico servico, IDemandaTarefaComandoServico servicoComando, ICache cache)
        {
            _servico = servico;
            _servicoComando = servicoComando;

            this.cache = cache;

            // Registers the static AutoMapper map from shape coordinates to Posicao;
            // IdentificarPontoForma converts shape coordinates to Posicao lists before its
            // point-in-polygon test.
            Mapper.CreateMap<FormaColetaCoordenada, Area.Comum.Util.Posicao>();

            //Carrega as informações sobre niveis de acesso do usuário da seção
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The access list is loaded only when it is still empty, so a user object that already
            // carries levels is not queried again. If the service returns null, the list stays
            // empty. The access filters below then keep no records, and VerificarPermissoes
            // reports false.
            if (usuario != null && !usuario.NivelAcessoBairros.Any())
            {
                // Access levels are keyed by empresa and user; each entry carries the bairro,
                // setor, região and macro-setor codes that the filters compare against.
                var niveisAcesso = _servico.CarregarNivelAcesso(usuario.CodigoEmpresa, usuario.CodigoUsuario);
                if (niveisAcesso != null)
                    usuario.NivelAcessoBairros = niveisAcesso.ToList();
            }
        }

        //
        // GET: /Demanda/

        public ActionResult Index(int? codigoDemanda)
        {
            // Without an authenticated UsuarioMembership, no cache lookup is made and config stays
            // null.
            var usuario = Membership.GetUser() as UsuarioMembership;
            ConfiguracoesGeraisCache config = null;
            if (usuario != null)
            {
                // The cache key is built per empresa, so each empresa can have its own
                // configuration.
                var configKey = ConfiguracoesGeraisCache.KeyConfiguracaoGerais(usuario.CodigoEmpresa);
                config = this.cache.Carregar<ConfiguracoesGeraisCache>(configKey);
            }
            // The map key comes from the cached configuration when it exists and has a Key. In
            // every other case it falls back to ConfiguracoesGerais.GetKeyMap(): no user, nothing
            // cached, or a null Key.
            ViewBag.ChaveMapa = config?.Key ?? ConfiguracoesGerais.GetKeyMap();

            //salva log
            InfraEstrutura.Logger.Telemetry("Demanda.Index");
            // A missing code becomes 0, the same value CarregarGridDemanda treats as "load all
            // demands" rather than a single one.
            ViewBag.CodigoDemanda = codigoDemanda ?? 0;

            return View();
        }

        /// <summary>
        /// Carrega o grid de demandas
        /// </summary>
        /// <param name="codigoDemanda"></param>
        /// <returns>Grid view json</returns>
        public string CarregarGridDemanda(int codigoDemanda)
        {
            // With codigoDemanda 0 or negative, every demand of the empresa is loaded. With a
            // positive code, at most one demand is loaded. Either way, the bairro access filter
            // runs before the grid is built.
            var usuario = Membership.GetUser() as UsuarioMembership;
            var demandas = new List<GridDemanda>();
            var demandasAcesso = new List<GridDemanda>();

            //Carrega a demanda pelo codigo
            if (codigoDemanda > 0)
            {
                // For example, code 57 loads only demand 57 of the user's empresa. If it does not
                // exist, the list stays empty and the grid is returned with only its header row.
                var demanda = _servico.CarregarGridDemandaPorCodigo(codigoDemanda, usuario.CodigoEmpresa);
                if (demanda != null)
                    demandas.Add(demanda);
            }
            else
            {
                //Carrega todas as demandas
                var resultado = _servico.CarregarGridDemandas(usuario.CodigoEmpresa);
                // A null result from the service leaves the empty list, which CarregarGrid turns
                // into a header-only grid.
                if (resultado != null)
                    demandas = resultado.ToList();
            }

            //Itera na lista de demandas vinda da base e filtra apenas as que estão com acesso liberado
            foreach (var demanda in demandas)
                if (usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(demanda.CodigoBairro))
                    demandasAcesso.Add(demanda);

            //Converte a lista de demandas no json do grid
            return CarregarGrid(demandasAcesso.ToList());
        }

        /// <summary>
        /// Carrega o grid view pelo periodo de busca
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <returns></returns>
        [HttpGet]
        public string CarregarGridDemandaPorDataAbertura(DateTime dataInicial, DateTime dataFinal)
        {
            // Loads the demands opened between the two dates, then applies the same bairro access
            // filter as CarregarGridDemanda.
            var usuario = Membership.GetUser() as UsuarioMembership;
            var resultado = new List<GridDemanda>();

            //Carrega as demandas do periodo
            var consulta = _servico.CarregarGridDemandasPorDataAbertura(usuario.CodigoEmpresa, dataInicial, dataFinal);
            // A null query result is treated as no demands.
            if (consulta != null)
                resultado = consulta.ToList();

            //Itera na lista de demandas vinda da base e filtra apenas as que estão com acesso liberado
            var demandas = resultado.Where(d => usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(d.CodigoBairro)).ToList();

            //Converte a lista de demandas no json do grid
            return CarregarGrid(demandas.ToList());
        }

        /// <summary>
        /// Same flow as CarregarGridDemandaPorDataAbertura, but the period is matched against the
        /// closing date.
        /// </summary>
        [HttpGet]
        public string CarregarGridDemandaPorDataTermino(DateTime dataInicial, DateTime dataFinal)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var resultado = new List<GridDemanda>();

            //Carrega as demandas do periodo
            var consulta = _servico.CarregarGridDemandasPorDataTermino(usuario.CodigoEmpresa, dataInicial, dataFinal);
            if (consulta != null)
                resultado = consulta.ToList();

            //Itera na lista de demandas vinda da base e filtra apenas as que estão com acesso liberado
            var demandas = resultado.Where(d => usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(d.CodigoBairro)).ToList();

            //Converte a lista de demandas no json do grid
            return CarregarGrid(demandas.ToList());
        }

        /// <summary>
        /// Takes a comma-separated list such as "12,40,7", which becomes the codes 12, 40 and 7.
        /// Convert.ToInt32 throws FormatException on a piece that is not a number, so input like
        /// "12," fails before any query runs.
        /// </summary>
        [HttpGet]
        public string CarregarGridDemandaPorCodigos(string codigos)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var resultado = new List<GridDemanda>();

            //Carrega as demandas pelos codigos
            var _codigos = codigos.Split(',').Select(x => Convert.ToInt32(x)).ToList();

            // Demands are loaded for the user's empresa only, then cut down to the user's bairros
            // like the other grid loaders.
            var consulta = _servico.CarregarGridDemandaPorCodigos(usuario.CodigoEmpresa, _codigos);
            if (consulta != null)
                resultado = consulta.ToList();

            //Itera na lista de demandas vinda da base e filtra apenas as que estão com acesso liberado
            var demandas = resultado.Where(d => usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(d.CodigoBairro)).ToList();

            //Converte a lista de demandas no json do grid
            return CarregarGrid(demandas.ToList());
        }

        /// <summary>
        /// Shared by every grid loader above. It wraps the rows in a GridDalnolia with two action
        /// columns, builds the matching FiltroDalnolia with standard and custom filters, and
        /// serializes both together. A null or empty list is replaced by one blank row so that
        /// column headers can still be produced.
        /// </summary>
        public string CarregarGrid(List<GridDemanda> demandas)
        {
            // se a lista de demandas estiver vazia ou nula tenho que fazer uma lista 
            // de demandas só com valores null rodando na mão para conseguir retornar o cabeçalho do 
            // grid e só esse cabeçalho
            if (demandas == null || demandas.Count == 0)
            {
                // Every field of the placeholder is zero, empty or DateTime.MinValue.
                // Colaboradores is left unset, so the option lists below end up with a single ""
                // entry for Operacao and SubTipoServico and no Colaboradores options.
                var demandaGrid = new GridDemanda() {
                    Bairro = "", Codigo = 0, CodigoBairro = 0, CodigoEmpresa = 0, CodigoFiscal = 0, CodigoMacroSetor = 0,
                    CodigoRegiao = 0, CodigoResponsavel = 0, CodigoSetor = 0, CodigoSubTipoServico = 0, CodigoTipoServico = 0,
                    DataAbertura = DateTime.MinValue, DataFechamento = DateTime.MinValue, EmailSolicitante = "", Endereco = "",
                    Fiscal = "", Latitude = 0, Longitude = 0, MacroSetor = "", NomeSolicitante = "", Observacao = "", Operacao = "",
                    Origem = "", Prioridade = "", Regiao = "", ResponsavelAbertura = "", Setor = "", Status = "",
                    SubTipoServico = "", TelefoneSolicitante = "", TipoServico = ""
                };
                // cria a lista de demandas
                demandas = new List<GridDemanda>() {
                    demandaGrid
                };
            }
            //Propriedades de controle do grid
            var listColumnsFormater = new List<ColumnsNameGridDalnolia>
            {
                new ColumnsNameGridDalnolia(
                    "Editar",
                    "Editar",
                    "Editar",
                    30,
                    FormatterDalnolia.Criar(TipoFormatterDalnolia.LINK, null, "tag-editar icon-pencil")
                ),
                new ColumnsNameGridDalnolia(
                    "Excluir",
                    "Excluir",
                    "Excluir",
                    30,
                    FormatterDalnolia.Criar(TipoFormatterDalnolia.LINK, "X", "tag-excluir")
                )
            };

            // The two formatter columns are appended to the grid, each 30 wide. Editar renders as
            // a pencil icon link and Excluir as an "X" link, with CSS classes tag-editar and
            // tag-excluir.
            var gridDalnolia = new GridDalnolia<GridDemanda>(demandas, true, listColumnsFormater.ToArray());

            // Columns given the grid's standard filter; the checkbox and custom filters for other
            // columns are added below.
            var colunasFiltradas = new List<string> {
                "Origem",
                "ResponsavelAbertura",
                "MacroSetor",
                "Regiao",
                "Setor",
                "Bairro",
                "Fiscal",
                "Prioridade",
                "Status"
            };

            // The filter is built from the same GridDalnolia instance, so it refers to the grid's
            // columns and rows.
            var filtro = new FiltroDalnolia<GridDemanda>(gridDalnolia, colunasFiltradas);
            // Demands with null Colaboradores contribute nothing. Names shared by several demands
            // appear once, so collaborators "Ana, Rui" and "Rui" yield the two options Ana and
            // Rui.
            var listaColaboradores = demandas?.SelectMany(x => x.Colaboradores ?? new List<string>())?.Distinct()?.ToList() ?? new List<string>();
            // Option lists hold distinct values in first-seen order. Operations X, X, Y across
            // three rows give the options X and Y.
            var listaOperacoes = demandas.Select(x => x.Operacao).Distinct().ToList();
            var listaServicos = demandas.Select(x => x.SubTipoServico).Distinct().ToList();

            // The three custom filters name client-side templates by id; the two date filters
            // share the period template.
            filtro.AddItemFiltroPersonalizado("CodigoDemanda", "ID Demanda", "template-filtro-demanda-id");
            filtro.AddItemFiltroPersonalizado("DataAberturaDemanda", "Data Abertura", "template-filtro-demanda-periodo");
            filtro.AddItemFiltroPersonalizado("DataTerminoDemanda", "Data Término", "template-filtro-demanda-periodo");
            // The {value} placeholder appears in both the link text and the CSS class, so each
            // priority option can be styled per value.
            filtro.AddFormatterItem("Prioridade", FormatterDalnolia.Criar(TipoFormatterDalnolia.LINK, "{value}", "{value}-priority-filtro"));
            // Operação, Tipo de Serviço and Colaboradores become searchable checkbox filters,
            // built from the option lists computed above.
            filtro.AddItemFiltroCheckboxComPesquisa("Operacao", "Operação", listaOperacoes);
            filtro.AddItemFiltroCheckboxComPesquisa("SubTipoServico", "Tipo de Serviço", listaServicos);
            filtro.AddItemFiltroCheckboxComPesquisa("Colaboradores", "Colaboradores", listaColaboradores);

            // The client receives one JSON object whose Data holds the grid and whose Filtro holds
            // the filter definition.
            return new GridDemandaViewModel()
            {
                Data = gridDalnolia,
                Filtro = filtro
            }.ToJson();
        }

        [HttpGet]
        public string CarregarTipoServico()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Service types come from the empresa's cached list and are sorted by Descricao; a
            // null service result stays null.
            var tipoServicos = _servico.CarregarTiposServicosEmCache(usuario.CodigoEmpresa)?.OrderBy(x => x.Descricao);
            return tipoServicos.ToJson();
        }

        [HttpGet]
        public string CarregarMacroSetores()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Macro-setores come from the empresa cache; each one's CodigoGrupo is its code.
            var macros = _servico.CarregarMacroSetoresEmCache(usuario.CodigoEmpresa);
            // A macro-setor is kept only if some access level of the user points to it through
            // CodigoMacroSetor.
            var macrosPermitidos = macros.Where(ms => usuario.NivelAcessoBairros.Select(x => x.CodigoMacroSetor).Contains(ms.CodigoGrupo));
            return (macrosPermitidos)?.OrderBy(x => x.Descricao).ToJson();
        }

        [HttpGet]
        public string CarregarSubTipoServico(int codigoTipoServico)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Returns only the subtypes linked to the given service type, sorted by Descricao.
            var subtipos = _servico.CarregarVinculacao_TipoServico_SubTipoServico(usuario.CodigoEmpresa, codigoTipoServico);

            return subtipos?.OrderBy(x => x.Descricao).ToJson();
        }

        [HttpGet]
        public string CarregarUnidadesMedidas(int codigoTipoServico)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Returns only the units of measure linked to the given service type, sorted by
            // Descricao.
            var medidas = _servico.CarregarVinculacao_TipoServico_Medidas(usuario.CodigoEmpresa, codigoTipoServico);

            return medidas?.OrderBy(x => x.Descricao).ToJson();
        }
        [HttpGet]
        public string CarregarColaboradores()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Collaborators are sorted by NomeFormatado rather than by Descricao like the other
            // lookups.
            var colaboradores = _servico.CarregarColaboradores(usuario.CodigoEmpresa);

            return colaboradores?.OrderBy(x => x.NomeFormatado).ToJson();
        }

        /// <summary>
        /// Passa o código da macro e carrega as regioes vinculadas
        /// </summary>
        /// <param name="codigoMacroSetor"></param>
        /// <returns></returns>
        [HttpGet]
        public string CarregarRegiao(int codigoMacroSetor)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The user's access list is passed to the service, so the region lookup is filtered
            // there and not in this controller.
            var regioes = _servico.CarregarVinculacao_MacroSetor_Regiao(usuario.NivelAcessoBairros, usuario.CodigoEmpresa, codigoMacroSetor);

            return regioes?.OrderBy(x => x.Descricao).ToJson();
        }
        /// <summary>
        /// Passa o código da regiao e carrega os setores vinculados
        /// </summary>
        /// <param name="codigoRegiao"></param>
        /// <returns></returns>
        [HttpGet]
        public string CarregarSetor(int codigoRegiao)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Same pattern one level down: setores of a região, filtered through the access list
            // passed to the service.
            var setores = _servico.CarregarVinculacao_Regiao_Setor(usuario.NivelAcessoBairros, usuario.CodigoEmpresa, codigoRegiao);

            return setores?.OrderBy(x => x.Descricao).ToJson();
        }

        /// <summary>
        /// Passa o código do setor e carrega os bairros vinculados
        /// </summary>
        /// <param name="codigoSetor"></param>
        /// <returns></returns>
        [HttpGet]
        public string CarregarBairro(int codigoSetor)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Bairros of a setor, again filtered through the access list passed to the service.
            var bairros = _servico.CarregarVinculacao_Setor_Bairro(usuario.NivelAcessoBairros, usuario.CodigoEmpresa, codigoSetor);

            return bairros?.OrderBy(x => x.Descricao).ToJson();
        }

        /// <summary>
        /// Passa o código da bairro e carrega os fiscais vinculadas
        /// </summary>
        /// <param name="codigoBairro"></param>
        /// <returns></returns>
        [HttpGet]
        public string CarregarFiscal(int codigoBairro)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Fiscais are looked up by bairro and empresa only; no access list is passed here.
            var fiscais = _servico.CarregarVinculacao_Bairro_Fiscal(usuario.CodigoEmpresa, codigoBairro);
            return fiscais?.OrderBy(x => x.Descricao).ToJson();
        }

        [HttpPost]
        public string SalvarDemanda(DemandaEdicao demanda)
        {
            // Fields set here for new demands override whatever the client sent for them.
            var usuario = Membership.GetUser() as UsuarioMembership;

            // Codigo 0 marks a new demand. Only then are the opening date, origin "S", responsible
            // user and empresa filled in; an existing demand keeps the values posted by the
            // client.
            if (demanda.Codigo == 0)
            {
                //Caso esteja criando uma nova demanda eu passo o codigo do usuario senão não poderia passar
                demanda.DataAbertura = DateTime.Now;
                demanda.Origem = "S";
                demanda.CodigoResponsavel = usuario.CodigoUsuario;
                demanda.CodigoEmpresa = usuario.CodigoEmpresa;
            }

            // Status is recomputed before saving, so the status the client posts is replaced by
            // the one ValidarStatusDemanda derives.
            ValidarStatusDemanda(demanda, usuario.CodigoEmpresa);

            //Incluir os textos das descrições das medidas
            if (demanda.Quantitativos != null && demanda.Quantitativos.Any())
            {
                // Unit descriptions are copied by matching CodigoGrupo to UnidadeMedida, and items
                // without a unit are skipped. No match gives a null description. SingleOrDefault
                // throws if two cached units share the same code.
                var medidas = _servico.CarregarUnidadesMedidaEmCache(usuario.CodigoEmpresa);
                demanda.Quantitativos.ForEach(item => {
                    if (item.UnidadeMedida.HasValue)
                        item.DescricaoMedida = medidas.SingleOrDefault(m => m.CodigoGrupo == item.UnidadeMedida)?.Descricao;
                });
            }

            // The command runs under the current user's code, whether the demand is new or
            // existing.
            var resp = _servicoComando.SalvarDemanda(demanda, usuario.CodigoUsuario);
            
            // Only a successful save replaces the response object; on failure the command's
            // response is returned unchanged.
            if (resp.Sucesso) {
                // The command's Objeto is turned into a string and parsed as a Demanda, only to
                // read its Codigo.
                var objDemandaResposta = resp.Objeto.ToString().JsonToObject<Contexto.DemandaTarefa.Entidades.Demanda>();

                // The reply then carries the full reloaded demand instead of the raw command
                // result.
                resp.Objeto = _servico.CarregarDemandasPorCodigo(new List<int>() { objDemandaResposta.Codigo }, usuario.CodigoEmpresa).FirstOrDefault();
            }

            return resp.ToJson();
        }

        /// <summary>
        /// Derives the status to store from the posted status, the stored record and whether a
        /// fiscal is assigned. If either the posted or the stored status is pending approval, the
        /// result stays PENDENTE_APROVACAO, so SalvarDemanda never moves a demand out of it.
        /// Otherwise, a demand with a fiscal becomes AGUARDANDO_EXECUCAO, or EM_EXECUCAO if either
        /// status already was that. A demand without a fiscal becomes NAO_INICIADA.
        /// </summary>
        private void ValidarStatusDemanda(DemandaEdicao demanda, int codigoEmpresa)
        {
            // For a new demand, this lookup uses Codigo 0. A null result counts as neither pending
            // nor in execution.
            var demandaAntiga = _servico.CarregarGridDemandaPorCodigo(demanda.Codigo, codigoEmpresa);
            // The stored record holds status as text, so it is compared with the enum's
            // Descricao() rather than with the enum value.
            if (demanda.Status != StatusDemanda.PENDENTE_APROVACAO && demandaAntiga?.Status != StatusDemanda.PENDENTE_APROVACAO.Descricao())
            {
                if (demanda.CodigoFiscal > 0)
                {
                    // For example, posted APROVADA with CodigoFiscal 5 and a stored status that is
                    // not "em execução" gives AGUARDANDO_EXECUCAO. The same input on a demand
                    // already in execution keeps EM_EXECUCAO.
                    var statusSalvar = demanda.Status != StatusDemanda.EM_EXECUCAO && (demandaAntiga == null || demandaAntiga.Status != StatusDemanda.EM_EXECUCAO.Descricao())
                        ? StatusDemanda.AGUARDANDO_EXECUCAO
                        : StatusDemanda.EM_EXECUCAO;

                    // NomeStatus is kept in step with Status in every branch, so both fields
                    // always describe the same state.
                    demanda.Status = statusSalvar;
                    demanda.NomeStatus = statusSalvar.Descricao();
                }
                else
                {
                    // A fiscal code of zero or less means no fiscal. The demand then goes back to
                    // not started, whatever status was posted.
                    demanda.Status = StatusDemanda.NAO_INICIADA;
                    demanda.NomeStatus = StatusDemanda.NAO_INICIADA.Descricao();
                }
                return;
            }

            // Reached when either the posted or the stored status is pending approval.
            demanda.Status = StatusDemanda.PENDENTE_APROVACAO;
            demanda.NomeStatus = StatusDemanda.PENDENTE_APROVACAO.Descricao();
        }

        /// <summary>
        /// Approval is decided only from the status the client posts. Anything other than
        /// PENDENTE_APROVACAO is answered with Sucesso false. This path does not call
        /// ValidarStatusDemanda, so APROVADA is saved as set here. The reply is a JsonResult rather
        /// than a JSON string.
        /// </summary>
        [HttpPost]
        public JsonResult AprovarDemanda(DemandaEdicao demanda)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            
            if (demanda.Status == StatusDemanda.PENDENTE_APROVACAO)
            {
                demanda.Status = StatusDemanda.APROVADA;
                demanda.NomeStatus = StatusDemanda.APROVADA.Descricao();
            } else {
              // The failure is reported in a RespostaComando with an error message instead of an
              // HTTP error status.
              return Json(new RespostaComando() { 
                            Sucesso = false,
                            MensagemErro = "Erro ao aprovar a demanda"
                        });
            }

            if (demanda.Quantitativos.Any())
            {
                // Same unit-description fill as in SalvarDemanda.
                var medidas = _servico.CarregarUnidadesMedidaEmCache(usuario.CodigoEmpresa);
                demanda.Quantitativos.ForEach(item => {
                    if (item.UnidadeMedida.HasValue) {
                        item.DescricaoMedida = medidas.SingleOrDefault(m => m.CodigoGrupo == item.UnidadeMedida)?.Descricao;
                    }
                });
            }

            // Saved through the same command as ordinary edits, under the current user's code.
            var resp = _servicoComando.SalvarDemanda(demanda, usuario.CodigoUsuario);

            // As in SalvarDemanda, the command's Objeto is re-parsed to get the demand code and
            // then replaced by the reloaded demand.
            var objDemandaResposta = resp.Objeto.ToString().JsonToObject<Contexto.DemandaTarefa.Entidades.Demanda>();

            resp.Objeto = _servico.CarregarDemandasPorCodigo(new List<int>() { objDemandaResposta.Codigo }, usuario.CodigoEmpresa).FirstOrDefault();

            return Json(resp);
        }

        /// <summary>
        /// Carrega os apontamentos da demandas
        /// </summary>
        /// <param name="codigoDemanda"></param>
        /// <returns></returns>
        [HttpGet]
        public string CarregarDetalheDemanda(int codigoDemanda)
        {
            // The detail is loaded by demand code alone, with no empresa or access filter in this
            // method.
            var resultado = _servico.CarregarDetalheDemanda(codigoDemanda);
            return resultado.ToJson();
        }

        /// <summary>
        /// Carrega as fotos dos apontamentos 
        /// </summary>
        /// <param name="codigoDemanda"></param>
        /// <returns></returns>
        [HttpGet]
        public string CarregarFotosDemanda(int codigoDemanda)
        {
            // Returns only the photo list of the same detail object that CarregarDetalheDemanda
            // loads.
            var resultado = _servico.CarregarDetalheDemanda(codigoDemanda).ApontamentoDemandaFoto;
            return resultado.ToJson();
        }

        [HttpGet]
        public string CarregarApontamentosDemanda(int codigoDemanda)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Apontamentos are scoped by the user's empresa.
            return _servico.CarregarApontamentosDemanda(codigoDemanda, usuario.CodigoEmpresa).ToJson();
        }

        [HttpGet]
        public string CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // The history is queried with the logged-in user's empresa, not with the codigoEmpresa
            // argument.
            var lista = _servico.CarregarHistoricoAlteracoesDemanda(codigoDemanda, usuario.CodigoEmpresa);
            return lista.ToJson();
        }

        [HttpGet]
        public string CarregarColaboradoresDemanda(int codigoDemanda)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Collaborators of one demand, scoped by the user's empresa.
            return _servico.CarregarColaboradoresDemanda(codigoDemanda, usuario.CodigoEmpresa).ToJson();
        }

        [HttpGet]
        public string CarregarGaleriaDemanda(int codigoDemanda)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Note the argument order here: the empresa comes before the demand code.
            var resultado = _servico.CarregarFotosDemanda(usuario.CodigoEmpresa, codigoDemanda);
            return resultado.ToJson();
        }

        [HttpPost]
        public string ExcluirDemanda(int codigoDemanda)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Deletion goes ahead only when the demand exists in the user's empresa and its bairro
            // is in the user's access list. Otherwise an empty string is returned and no command
            // runs.
            var demanda = _servico.CarregarGridDemandaPorCodigo(codigoDemanda, usuario.CodigoEmpresa);
            if (demanda == null || !usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(demanda.CodigoBairro))
                return string.Empty;
            var resultado = _servicoComando.ExcluirDemanda(codigoDemanda);
            // A null command result is also answered with an empty string, so the client cannot
            // tell a refused deletion from a null result.
            return resultado?.ToJson() ?? string.Empty;
        }

        [HttpPost]
        public string AlterarVisibilidadeFotoDemanda(int codigoFoto)
        {
            // Acts on the photo code alone; a null result becomes an empty string.
            var resultado = _servicoComando.AlterarVisibilidadeFotoDemanda(codigoFoto);
            return resultado?.ToJson() ?? string.Empty;
        }

        /// <summary>
        /// Gera o relatório das demandas
        /// </summary>
        /// <param name="demandas"></param>
        /// <returns></returns>
        public ActionResult RelatorioDemanda(string demandas)
        {
            // The demandas string is passed to the service unchanged. Without an authenticated
            // user, the view gets an empty report list instead.
            var usuario = Membership.GetUser() as UsuarioMembership;
            if (usuario != null)
            {
                var resultado = _servico.CarregarRelatorioDemandas(demandas, usuario.CodigoEmpresa);
                return View(resultado);
            }
            return View(new List<RelatorioDemanda>());
        }

        /// <summary>
        /// Gera o relatório das demandas
        /// </summary>
        /// <param name="demandas"></param>
        /// <returns></returns>
        public ExcelResult RelatorioDemandaExcel(string demandas)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Note the argument order here: empresa first, unlike the HTML report above.
            var resultado = _servico.CarregarRelatorioDemandasExcel(usuario.CodigoEmpresa, demandas);

            if (resultado != null && resultado.Any())
            {
                // Rows go through a DataTable and become CSV text with ";" as the separator.
                var dados = resultado.ToDataTable();
                var file = dados.ToCSV(";");
                // The file name carries the generation time in ddMMyyyyHHmm form, to the minute.
                var nomeArquivo = $"RelatorioDemanda_{DateTime.Now.ToString("ddMMyyyyHHmm")}.csv";

                return new ExcelResult()
                {
                    Arquivo = nomeArquivo,
                    XmlStream = file
                };
            }

            // When there are no rows, no file is built and null is returned.
            return null;
        }

        [HttpGet]
        public string CarregarCamadas()
        {
            // Serializes a freshly built FerramentaCamadaViewModel; no service call is made.
            var viewModel = new FerramentaCamadaViewModel();

            return viewModel.ToJson();
        }

        [HttpGet]
        public string CarregarRegioesCamada()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var regioes = _servico.CarregarRegioesEmCache(usuario.CodigoEmpresa);
            // Regions come from the empresa cache. A region is kept when some access level's
            // CodigoRegiao matches its CodigoGrupo.
            var resultado = regioes.Where(r => usuario.NivelAcessoBairros.Select(x => x.CodigoRegiao).Contains(r.CodigoGrupo));
            return resultado.ToJson();
        }

        [HttpGet]
        public string CarregarSetoresCamada()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var regioes = _servico.CarregarSetoresEmCache(usuario.CodigoEmpresa);
            // Setores are kept when some access level's CodigoSetor matches their CodigoGrupo.
            var resultado = regioes.Where(s => usuario.NivelAcessoBairros.Select(x => x.CodigoSetor).Contains(s.CodigoGrupo));
            return resultado.ToJson();
        }

        [HttpGet]
        public string CarregarBairrosCamada()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            var bairros = _servico.CarregarBairrosEmCache(usuario.CodigoEmpresa);
            // Bairros are kept when some access level's CodigoBairro matches their CodigoGrupo.
            var resultado = bairros.Where(b => usuario.NivelAcessoBairros.Select(x => x.CodigoBairro).Contains(b.CodigoGrupo));

            return resultado.ToJson();
        }

        [HttpGet]
        public string CarregarVeiculosCamada()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // Vehicles are scoped by empresa only; no access-level filter is applied.
            var resultado = _servico.CarregarVeiculosEmpresa(usuario.CodigoEmpresa);

            return resultado.ToJson();
        }

        /// <summary>
        /// Carrega a forma única da entidade passada
        /// </summary>
        /// <param name="codigoGrupo"></param>
        /// <returns></returns>
        public string CarregarFormaPorEntidade(int codigoGrupo)
        {
            // Each polygon piece is relabelled with the requested code. An entity without a shape
            // yields an empty list.
            var formas = CarregarFormas(codigoGrupo);
            formas.ForEach(f => { f.CodigoGrupo = codigoGrupo; });
            return (formas != null) ? formas.ToJson() : null;
        }

        /// <summary>
        /// Carrega a forma conforme lista de codigos
        /// </summary>
        /// <param name="listaCodigos"></param>
        /// <returns></returns>
        [HttpPost]
        public string CarregarListaFormasPorEntidade(List<int> listaCodigos)
        {
            // Same split as CarregarFormas, for several entities in one service call. A null
            // service result returns null rather than an empty list.
            var listaFormas = new List<FormaColeta>();
            var listaFormasAux = _servico.CarregarListaFormasPorEntidades(listaCodigos);
            if (listaFormasAux != null)
            {
                listaFormasAux.ForEach(forma =>
                {
                    // Coordinates are split by Agrupamento, so one stored shape can become several
                    // polygons. Coordinates grouped 1, 1, 2 give two FormaColeta entries with the
                    // same Codigo and Descricao.
                    var grupo = forma.Coordenadas.GroupBy(a => a.Agrupamento);
                    foreach (var item in grupo)
                    {
                        var formaNova = new FormaColeta();
                        formaNova.Codigo = forma.Codigo;
                        formaNova.CodigoGrupo = forma.CodigoGrupo;
                        formaNova.Descricao = forma.Descricao;
                        // Ordering by Sequencia restores the vertex order of each polygon.
                        formaNova.Coordenadas = item.OrderBy(a => a.Sequencia).ToList();
                        listaFormas.Add(formaNova);
                    }
                });
                return (listaFormas != null) ? listaFormas.ToJson() : null;

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Carrega a forma de acordo com o nivel desejado
        /// </summary>
        /// <param name="codigoGrupo"></param>
        /// <param name="tipoForma"></param>
        /// <returns></returns>
        public string CarregarFormasPorNivel(int codigoGrupo, string tipoForma)
        {
            // Loads the shapes of the children one level below the given entity: macroSetor gives
            // regiões, regiao gives setores, setor gives bairros. Each child's pieces are tagged
            // with that child's code. Any other tipoForma returns an empty list.
            var usuario = Membership.GetUser() as UsuarioMembership;
            var listaFormas = new List<FormaColeta>();

            switch (tipoForma)
            {
                case "macroSetor":
                    // The child list is already filtered by the user's access list in the service.
                    // Each child then costs one more shape query through CarregarFormas.
                    var listaRegiao = _servico.CarregarVinculacao_MacroSetor_Regiao(usuario.NivelAcessoBairros, usuario.CodigoEmpresa, codigoGrupo).ToList();
                    listaRegiao.ForEach(r =>
                    {
                        var formas = CarregarFormas(r.CodigoGrupo);
                        formas.ForEach(f =>
                        {
                            // The child's code is written onto every piece, so the client can tell
                            // which region a polygon belongs to.
                            f.CodigoGrupo = r.CodigoGrupo;
                        });

                        listaFormas.AddRange(formas);
                    });
                    break;
                case "regiao":
                    var listaSetor = _servico.CarregarVinculacao_Regiao_Setor(usuario.NivelAcessoBairros, usuario.CodigoEmpresa, codigoGrupo).ToList();
                    listaSetor.ForEach(r =>
                    {
                        var formas = CarregarFormas(r.CodigoGrupo);
                        formas.ForEach(f =>
                        {
                            f.CodigoGrupo = r.CodigoGrupo;
                        });

                        listaFormas.AddRange(formas);
                    });
                    break;
                case "setor":
                    var listaBairro = _servico.CarregarVinculacao_Setor_Bairro(usuario.NivelAcessoBairros, usuario.CodigoEmpresa, codigoGrupo).ToList();
                    listaBairro.ForEach(r =>
                    {
                        var formas = CarregarFormas(r.CodigoGrupo);
                        formas.ForEach(f =>
                        {
                            f.CodigoGrupo = r.CodigoGrupo;
                        });

                        listaFormas.AddRange(formas);
                    });
                    break;
            }
            return listaFormas.ToJson();
        }

        /// <summary>
        ///  Retorna as Formas baseada no Codigo de Grupo
        /// </summary>
        /// <param name="codigoGrupo">codigo do grupo</param>
        /// <returns>Lista contendo as Formas do Codigo passado</returns>
        private List<FormaColeta> CarregarFormas(int codigoGrupo)
        {
            // Splits the single stored shape of one entity into polygons, one per Agrupamento,
            // each ordered by Sequencia. It returns an empty list, never null, when the service
            // has no shape.
            var listaFormas = new List<FormaColeta>();
            var formaAux = _servico.CarregarFormaPorEntidade(codigoGrupo);

            if (formaAux != null)
            {
                var grupo = formaAux.Coordenadas.GroupBy(a => a.Agrupamento);
                foreach (var item in grupo)
                {
                    var forma = new FormaColeta();
                    forma.Codigo = formaAux.Codigo;
                    forma.CodigoGrupo = formaAux.CodigoGrupo;
                    forma.Descricao = formaAux.Descricao;
                    forma.Coordenadas = item.OrderBy(a => a.Sequencia).ToList();
                    listaFormas.Add(forma);
                }
            }
            return listaFormas;
        }

        /// <summary>
        /// Carrega última posição do veículo
        /// </summary>
        /// <param name="codigoVeiculo"></param>
        /// <returns></returns>
        [HttpGet]
        public string CarregarUltimaPosicaoVeiculo(int codigoVeiculo)
        {
            // Last known position of one vehicle, by vehicle code only.
            var resultado = _servico.CarregarUltimaPosicaoVeiculo(codigoVeiculo);
            return resultado.ToJson();
        }

        /// <summary>
        /// Carrega última posição de vários veiculos
        /// </summary>
        /// <param name="listaVeiculos"></param>
        /// <returns></returns>
        [HttpPost]
        public string CarregarUltimaPosicaoListaVeiculos(List<int> listaVeiculos)
        {
            // Positions for several vehicles in one service call.
            var resultado = _servico.CarregarUltimaPosicaoListaVeiculos(listaVeiculos);
            return resultado.ToJson();
        }

        /// <summary>
        /// Carrega Histórico de Veículo
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public string CarregarHistoricoVeiculo(int codigoVeiculo, DateTime horaHistorico)
        {
            // A requested time in the future returns an empty string rather than an empty JSON
            // list.
            if (horaHistorico > DateTime.Now) {
                return string.Empty;
            }

            var listaPontos = new List<HistoricoModel>();
            var listaPontosAux = new List<Dominio.DemandaTarefa.ObjetoValor.Historico>();

            listaPontosAux = _servico.CarregarHistoricoVeiculo(codigoVeiculo, horaHistorico);

            // Sorting by DataHora makes index i-1 the point just before point i in time, which the
            // distance and duration steps rely on.
            listaPontosAux = listaPontosAux.OrderBy(a => a.DataHora).ToList();

            if (listaPontosAux.Count > 0)
            {
                //Foreach para processar dados da outra coordenada
                for (var i = 0; i < listaPontosAux.Count; i++)
                {
                    var ponto = new HistoricoModel();

                    // The first point has no predecessor, so its Distancia and Duracao keep their
                    // default values.
                    if (i > 0)
                    {
                        var indice = i - 1;
                        if (!(indice < listaPontosAux.Count))
                        {
                            indice = i;
                        }
                        //Calculo Distancia
                        if (listaPontosAux[indice].Posicao != null && listaPontosAux[i].Posicao != null)
                        {
                            var posicao1 = new Area.Comum.Util.Posicao(listaPontosAux[indice].Posicao.Latitude, listaPontosAux[indice].Posicao.Longitude);
                            var posicao2 = new Area.Comum.Util.Posicao(listaPontosAux[i].Posicao.Latitude, listaPontosAux[i].Posicao.Longitude);
                            // Distance between consecutive points comes from
                            // DistanciaGPS.LeiCosenos, computed only when both positions exist.
                            double distancia = DistanciaGPS.LeiCosenos(posicao1, posicao2);
                            ponto.Distancia = distancia;
                        }

                        //Calculo Duração de parada
                        TimeSpan diferenca = listaPontosAux[i].DataHora.Value - listaPontosAux[indice].DataHora.Value;
                        // Duracao is the time since the previous point: readings at 10:00:00 and
                        // 10:00:30 give 30 seconds. DataHora.Value throws
                        // InvalidOperationException when a reading has no time.
                        ponto.Duracao = diferenca;
                    }

                    //Adiciono o ponto na lista
                    if (listaPontosAux[i].Posicao != null)
                    {
                        ponto.Latitude = listaPontosAux[i].Posicao.Latitude;
                        ponto.Longitude = listaPontosAux[i].Posicao.Longitude;
                    }
                    // DataHora and DataHoraCompleta get the same timestamp.
                    ponto.DataHora = listaPontosAux[i].DataHora.Value;
                    ponto.DataHoraCompleta = listaPontosAux[i].DataHora.Value;
                    ponto.Velocidade = listaPontosAux[i].Velocidade.Value;
                    // Only the exact text "T" marks a stopped reading; any other value counts as
                    // moving.
                    ponto.Parado = (listaPontosAux[i].Parado == "T" ? true : false);

                    // A stop lasts until the next reading. Stopped at 10:00 with the next reading
                    // at 10:12 gives TempoParado 12 minutes and DataHoraFim 10:12. The last
                    // reading has no successor, so its stop time is zero and it ends at its own
                    // time.
                    if(listaPontosAux[i].Parado.Equals("T"))
                    {
                        var indice = i + 1;
                        if ((i + 1) < listaPontosAux.Count && indice > -1) {
                            ponto.TempoParado = processaInfoPontoParado(listaPontosAux[i], listaPontosAux[indice]);
                            ponto.DataHoraFim = listaPontosAux[indice].DataHora.Value;
                        } else {
                            ponto.TempoParado = processaInfoPontoParado(listaPontosAux[i], listaPontosAux[i]);
                            ponto.DataHoraFim = listaPontosAux[i].DataHora.Value;
                        }
                        ponto.DataHoraInicio = listaPontosAux[i].DataHora.Value;
                    }
                    //Criar o infowindow para cada ponto
                    ponto.InfoWindow = new PainelHistorico(ponto);
                    // The info window is built from the point after all its fields are set, so it
                    // sees the final values.
                    listaPontos.Add(ponto);
                }
            }

            return listaPontos.ToJson();
        }

        /// <summary>
        /// Returns the next reading's time minus the current one's. Because the readings are sorted
        /// first, the result is never negative.
        /// </summary>
        public static TimeSpan processaInfoPontoParado(Dominio.DemandaTarefa.ObjetoValor.Historico ponto, Dominio.DemandaTarefa.ObjetoValor.Historico proximoPonto)
        {
            return proximoPonto.DataHora.Value - ponto.DataHora.Value;
        }

        /// <summary>
        /// Summarizes the demands inside one macro, região, setor or bairro, counting them by
        /// priority and by type. tipoForma uses "macro" here, not "macroSetor" as in
        /// CarregarFormasPorNivel. Any other value leaves the list empty, which gives all counts
        /// zero and an empty type list.
        /// </summary>
        public string CarregarDemandasPorEntidade(int codigoGrupo, string tipoForma)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            var demandaEdicao = new List<DemandaEdicao>();

            switch (tipoForma)
            {
                case "macro":
                    demandaEdicao = _servico.CarregarDemandasPorEntidade(codigoGrupo, TipoForma.MacroSetor, usuario.CodigoEmpresa).ToList();
                    break;
                case "regiao":
                    demandaEdicao = _servico.CarregarDemandasPorEntidade(codigoGrupo, TipoForma.Regiao, usuario.CodigoEmpresa).ToList();
                    break;
                case "setor":
                    demandaEdicao = _servico.CarregarDemandasPorEntidade(codigoGrupo, TipoForma.Setor, usuario.CodigoEmpresa).ToList();
                    break;
                case "bairro":
                    demandaEdicao = _servico.CarregarDemandasPorEntidade(codigoGrupo, TipoForma.Bairro, usuario.CodigoEmpresa).ToList();
                    break;
            }

            if (demandaEdicao != null)
            {
                var retorno = new DetalhesDemandaViewModel();
                // Priorities are matched as exact uppercase text; any other spelling is not
                // counted in these three totals.
                retorno.PrioridadeAlta = demandaEdicao.Count(x => x.Prioridade == "ALTA");
                retorno.PrioridadeMedia = demandaEdicao.Count(x => x.Prioridade == "MEDIA");
                retorno.PrioridadeBaixa = demandaEdicao.Count(x => x.Prioridade == "BAIXA");

                retorno.TiposDemandas = new List<TipoDemanda>();
                // Types are tallied in first-seen order: types A, B, A give A with 2 and B with 1.
                foreach (var demanda in demandaEdicao)
                {
                    //Conta a quantidade de tipos sendo que se já existre na lista soma 1 em quantidades se não adiciona na lista 
                    var tiposExistentes = retorno.TiposDemandas?.Where(x => x.Tipo.Equals(demanda.TipoDemanda));
                    if (tiposExistentes != null && tiposExistentes.Count() > 0)
                        tiposExistentes.First().Quantidade = tiposExistentes.First().Quantidade+1;
                    else
                        retorno.TiposDemandas.Add(new TipoDemanda()
                        {
                            Quantidade = 1,
                            Tipo = demanda.TipoDemanda
                        });
                }
                return retorno.ToJson();
            }
            return null;
        }

        [HttpPost]
        public string IdentificarPontoForma(Area.Comum.Util.Posicao posicao, int codigoBairro)
        {
            // Returns true when the position lies inside any polygon piece of the bairro's shape.
            // A bairro without a shape yields false.
            var listaFormas = CarregarFormas(codigoBairro);
            bool resultado = false;

            listaFormas.ForEach(x =>
            {
                // Shape coordinates are mapped to Posicao lists so they can go to the
                // point-in-polygon test.
                var formas = x.Coordenadas.MapearListaPara<Area.Comum.Util.Posicao>();
                if (IdentificaPontoForma.IsPointInPolygon(formas.ToList(), posicao, true))
                    resultado = true;
            });

            return resultado.ToJson();
        }

        /// <summary>
        /// Carrega demanda atraves do codigo
        /// </summary>
        /// <param name="codigosDemandas"></param>
        /// <returns></returns>
        [HttpPost]
        public string CarregarDemandasPorCodigo(List<int> codigosDemandas)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // An empty or null result is answered with null rather than an empty JSON list.
            var resultado = _servico.CarregarDemandasPorCodigo(codigosDemandas, usuario.CodigoEmpresa);
            if (resultado != null && resultado.Count() > 0)
                return resultado.ToJson();
            return null;
        }

        [HttpGet]
        public string VerificarPermissoes()
        {
            var usuario = Membership.GetUser() as UsuarioMembership;
            // True when the user has at least one access level. An empty list means every
            // access-filtered endpoint returns nothing for this user.
            return (usuario.NivelAcessoBairros.Count > 0).ToJson();
        }

        [HttpPost]
        public string SalvarLogo(HttpPostedFileBase logo, bool possuiFoto = false)
        {
            var usuario = Membership.GetUser() as UsuarioMembership;

            // Logos are stored per user, under PathLogos, then the empresa code, then the user
            // code, as logo.png.
            var rootPath = ConfigurationManager.AppSettings["PathLogos"];
            var path = System.IO.Path.Combine(rootPath, usuario.CodigoEmpresa.ToString(), usuario.CodigoUsuario.ToString());
            
            // With no file uploaded, possuiFoto decides whether the existing logo is kept or
            // removed.
            if (logo == null) {
                return VerificarAlteracaoLogo(possuiFoto, path);
            }

            // The folder is created on the first upload.
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            var pathCompleto = System.IO.Path.Combine(path, "logo.png");
            // SaveAs writes over any earlier logo.png, so each user keeps one logo.
            logo.SaveAs(pathCompleto);

            return new RespostaComando { Sucesso = true, MensagemSucesso = "Logo salva com sucesso!" }.ToJson();
        }

        /// <summary>
        /// possuiFoto true leaves the stored logo as it is. False deletes logo.png if it exists,
        /// reverting to the default logo. Both paths report success.
        /// </summary>
        private string VerificarAlteracaoLogo(bool possuiFoto, string path)
        {
            if (possuiFoto) {
                return new RespostaComando { Sucesso = true, MensagemSucesso = "Nenhuma alteração na logo!" }.ToJson();
            } else {
                var pathCompleto = System.IO.Path.Combine(path, "logo.png");

                if (System.IO.File.Exists(pathCompleto)) {
                    System.IO.File.Delete(pathCompleto);
                }

                return new RespostaComando { 
                    Sucesso = true, 
                    MensagemSucesso = "Logo personalizada redefinida para a logo padrão!" 
                }.ToJson();
            }
        }
    }
}
