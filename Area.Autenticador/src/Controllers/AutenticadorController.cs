/*
 * Serves an application launcher as JSON strings. Administrators manage applications, users and
 * map settings, and each user manages favourites and folders. Reads go through the query service,
 * writes through the command service, and results are serialized with ToJson. The same controller
 * links separate servers through a single sign-on handshake: the issuing side stores a fresh GUID
 * with its issue time in the static GuidsValidos map and sends a base64, semicolon-separated token
 * carrying its own base URL and that GUID. The receiving side calls GuidValido on that base URL,
 * but only when the URL's host matches a registered application, to confirm the GUID within one
 * minute. Every path that adds a GUID then calls AtualizarListaGuidsValidos to prune expired
 * entries.
 */
using Area.Autenticador.Filters;
using Area.Autenticador.ViewModel;
using Area.Comum.Enumeradores.Autenticador;
using Area.Comum.Models;
using Area.Comum.Resources;
using AutoMapper;
using Aplicacao.Geral;
using Contexto.Comum.Entidades;
using Contexto.Comum.Enumeradores;
using Dominio.Autenticador.Contratos.Aplicacao;
using Dominio.Autenticador.Logs;
using Dominio.Autenticador.ObjetoValor;
using Dominio.Comum.Enumeradores;
using Dominio.Geral.Membership;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace Area.Autenticador.Controllers
{
    /// <summary>
    /// Most actions return JSON text rather than an ActionResult. The logged-in user is read from
    /// the Membership provider cast to UsuarioMembership; actions that test that cast for null
    /// return an empty model or null.
    /// </summary>
    public class AutenticadorController : Controller
    {
        private readonly IAutenticadorConsultaServico _autenticadorConsulta;
        private readonly IAutenticadorComandoServico _autenticadorComando;
        private readonly ISessaoControle _sessao;
        /// <summary>
        /// Holds one ConfiguracoesGeraisCache per company, keyed by
        /// ConfiguracoesGeraisCache.KeyConfiguracaoGerais(codigoEmpresa).
        /// </summary>
        private readonly ICache cache;
        /// <summary>
        /// It is an array so it can be passed to string.Split(string[], StringSplitOptions).
        /// Separador[0] is the ";" used both to join and to split every token's fields, so a field
        /// that contains ';' moves all later field indexes.
        /// </summary>
        private readonly string[] Separador = { ";" };
        /// <summary>
        /// Static, so it is shared by all controller instances. Only RecursoExterno and
        /// GerarTokenImportacao take this lock around adding to GuidsValidos.
        /// </summary>
        static readonly object sync = new object();
        /// <summary>
        /// Maps each issued GUID string to its local issue time and lives as long as the
        /// application domain. An entry leaves when GuidValido consumes it, or when it is older
        /// than timeSpamLimit at the next prune. Dictionary.Add throws ArgumentException on a
        /// duplicate key.
        /// </summary>
        static Dictionary<string, DateTime> GuidsValidos = new Dictionary<string, DateTime>();
        /// <summary>
        /// The one-minute window used both by GuidValido and by the prune. It is an instance field,
        /// but every instance holds the same value.
        /// </summary>
        TimeSpan timeSpamLimit = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Dependencies are injected per controller instance. The AutoMapper map is registered on
        /// every construction through the static Mapper API and must exist before
        /// SalvarAplicativoUsuario maps AplicativoViewModel to AplicativoDalnoliaOV.
        /// </summary>
        public AutenticadorController(IAutenticadorConsultaServico autenticadorConsulta, IAutenticadorComandoServico autenticadorComando, ISessaoControle sessao, ICache cache)
        {
            _autenticadorConsulta = autenticadorConsulta;
            _autenticadorComando = autenticadorComando;
            _sessao = sessao;
            this.cache = cache;

            Mapper.CreateMap<AplicativoViewModel, AplicativoDalnoliaOV>();
        }

        public ActionResult Index()
        {
            return View();
        }

        #region Gestão de Usuários e Aplicativos

        /// <summary>
        /// RestringirPorNivelAcesso limits the action to AdministradorGeral. The flag is passed to
        /// the command service unchanged, and its RespostaComando is returned as JSON.
        /// </summary>
        [HttpPost]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string PermitirAcessoAplicativosTodosUsuarios(int codigoAplicativo, bool permitirTodosUsuarios)
        {
            RespostaComando retorno = _autenticadorComando.PermitirAcessoAplicativosTodosUsuarios(codigoAplicativo, permitirTodosUsuarios);
            return retorno.ToJson();
        }

        [HttpPost]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string RemoverAplicativo(int codigoAplicativo)
        {
            // Removal is delegated entirely to the command service; the response is its
            // RespostaComando.
            RespostaComando retorno = _autenticadorComando.RemoverAplicativo(codigoAplicativo);
            return retorno.ToJson();
        }

        /// <summary>
        /// Saves an application and returns it in the same view-model shape that ListarAplicativos
        /// produces, so the client can put it straight into its list.
        /// </summary>
        [HttpPost]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string SalvarAplicativoUsuario(AplicativoViewModel aplicativoVM)
        {
            var aplicativo = aplicativoVM.MapearPara<AplicativoDalnoliaOV>();
            // The entity stores text flags "T"/"F"; ConverterAplicativos reads them back by
            // comparing them with GeralEnum.Sim.
            aplicativo.FlagAppSistema = aplicativoVM.FlagAppSistema ? "T" : "F";
            aplicativo.FlagAppSilverlight = aplicativoVM.FlagAppSilverlight ? "T" : "F";
            var retorno = _autenticadorComando.SalvarAplicativo(aplicativo);
            // retorno.Objeto is handled as JSON text of the saved AplicativoDalnolia. It is parsed
            // back and passed through ConverterAplicativos so the response carries the stored
            // values, including the generated Codigo.
            var aplicativos = new AplicativosDalnoliaViewModel(ConverterAplicativos(new List<AplicativoDalnolia>() { retorno.Objeto.ToString().JsonToObject<AplicativoDalnolia>() }));
            return new RespostaComando() { Sucesso = true, Objeto = aplicativos.Data.FirstOrDefault() }.ToJson();
        }

        public string AtualizarListaAplicativosAutenticador(AplicativoViewModel aplicativoVM)
        {
            // Adds a trailing slash only when one is missing. An empty Url makes Last() throw
            // InvalidOperationException.
            aplicativoVM.Url += aplicativoVM.Url.Last() == '/' ? string.Empty : "/";
            var url = aplicativoVM.Url.Trim() + "Autenticador/Autenticador/ImportarAplicativos?token=" + GerarTokenImportacao();
            var retorno = ImportarAplicativosAutenticador(aplicativoVM.Codigo, url);
            return retorno.ToJson();
        }

        /// <summary>
        /// Loads the user fresh from storage, refreshes the session copy of the user's applications
        /// and builds the home model. An anonymous call gets an empty AplicativoUsuarioViewModel.
        /// </summary>
        [HttpGet]
        public string ListarAplicativosUsuarios()
        {
            if (System.Web.Security.Membership.GetUser() is UsuarioMembership usuario)
            {
                var objUsuarioAutenticador = _autenticadorConsulta.CarregarUsuario(usuario.UsuarioAutenticador.Codigo);
                // Must run before the view model is built so the session cache already holds the
                // current application list.
                SetarAplicativosUsuarioLogado(objUsuarioAutenticador, usuario);

                var modalOutput = CriarViewModelAplicativosUsuario(objUsuarioAutenticador, usuario);

                // The public-token cookie is issued only when Bloqueado is not "T"; it expires 48
                // hours from local server time.
                if (usuario.UsuarioAutenticador.Bloqueado != "T")
                    Response.Cookies.Set(new HttpCookie("Dalnolia.Autenticador.PublicToken",
                        _sessao.GerarTokenPublico(usuario))
                    { Expires = DateTime.Now.AddHours(48) });

                return modalOutput.ToJson();
            }
            else
                return new AplicativoUsuarioViewModel().ToJson();
        }

        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string CarregarOpcaoMapa()
        {
            // When there is no user or the cache has no entry, OpcoesMapaViewModel receives null.
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            ConfiguracoesGeraisCache cachePaineConfiguracoes = null;
            if (usuario != null)
            {
                var chaveCache = ConfiguracoesGeraisCache.KeyConfiguracaoGerais(usuario.CodigoEmpresa);
                cachePaineConfiguracoes = cache.Carregar<ConfiguracoesGeraisCache>(chaveCache);
            }

            var ChavesModels = new OpcoesMapaViewModel(cachePaineConfiguracoes);
            return ChavesModels.ToJson();
        }

        /// <summary>
        /// Validates and saves the company's map provider and key. On success it updates the static
        /// ConfiguracoesGerais and the per-company cache entry, so CarregarOpcaoMapa sees the new
        /// value without reloading from storage.
        /// </summary>
        [HttpPost]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string SalvarConfiguracaoMapa(EMapType mapa, string chaveMapa)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;

            // Only the Google map type is checked: it needs a non-empty key. Every other map type
            // is saved even with an empty key.
            switch (mapa)
            {
                case EMapType.Google:
                    if (string.IsNullOrEmpty(chaveMapa))
                        return new RespostaComando { Sucesso = false, MensagemErro = "A chave do mapa é obrigatória!" }.ToJson();

                    break;
            }

            var retorno = _autenticadorComando.SalvarConfiguracaoMapa(mapa, chaveMapa, usuario.CodigoEmpresa);
            if (retorno.Sucesso)
            {
                // Objeto is JSON text of EmpresaMapa, and its CodigoEmpresa, not the caller's
                // company, selects the cache key.
                var empresa = retorno.Objeto.ToString().FromJson<EmpresaMapa>();
                ConfiguracoesGerais.SetMap(empresa);

                var chaveCache = ConfiguracoesGeraisCache.KeyConfiguracaoGerais(empresa.CodigoEmpresa);
                var cachePainelConfiguracoes = cache.Carregar<ConfiguracoesGeraisCache>(chaveCache);
                // Updates the cached object in place and writes it back when it exists; otherwise
                // builds a new one from the company data and adds it.
                if (cachePainelConfiguracoes != null)
                {
                    cachePainelConfiguracoes.SetMap(empresa);
                    cache.Atualizar(chaveCache, cachePainelConfiguracoes);
                }
                else
                {
                    cachePainelConfiguracoes = new ConfiguracoesGeraisCache(empresa);
                    cache.Adicionar(chaveCache, cachePainelConfiguracoes);
                }
            }

            return retorno.ToJson();
        }

        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string ListarAplicativos()
        {
            // Sorted by name before filtering, so the filtered list keeps alphabetical order; only
            // rows with Apagado "F" are returned.
            var aplicativos = _autenticadorConsulta.CarregarAplicativos().OrderBy(ap => ap.Nome);
            var modalOutput = new AplicativosDalnoliaViewModel(ConverterAplicativos(aplicativos.Where(a => a.Apagado == "F")));
            return modalOutput.ToJson();
        }

        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string FerramentaCadastroEdicaoAplicativo()
        {
            return new FerramentaAplicativoEdicaoViewModel().ToJson();
        }

        [HttpGet]
        public string FerramentaAlterarSenhaUsuario()
        {
            return new FerramentaAlterarSenhaViewModel().ToJson();
        }

        /// <summary>
        /// Marks an application as favourite with flag "T" and folder 0. RemoveAplicativoFavorito
        /// calls the same command with "F" and the folder code, so one command handles both
        /// directions.
        /// </summary>
        [HttpPost]
        public string SalvarAplicativoFavorito(int codigoAplicativo)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var retorno = _autenticadorComando.SalvarAplicativoFavorito(codigoAplicativo, usuario.UsuarioAutenticador.Codigo, "T", 0);
            return retorno.ToJson();
        }

        [HttpPost]
        public string RemoveAplicativoFavorito(int codigoAplicativo, int codigoPasta)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            var retorno = _autenticadorComando.SalvarAplicativoFavorito(codigoAplicativo, usuario.UsuarioAutenticador.Codigo, "F", codigoPasta);
            return retorno.ToJson();
        }

        [HttpPost]
        public string SalvarAplicativoPasta(int codigoAplicativo, int codigoPasta)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // Places the application in the given folder for the logged-in user only.
            var retorno = _autenticadorComando.SalvarAplicativoPasta(codigoAplicativo, codigoPasta, usuario.UsuarioAutenticador.Codigo);
            return retorno.ToJson();
        }

        [HttpPost]
        public string AlterarLocalPasta(int codigoPastaOrigem, int codigoPastaDestino)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // Moves one of the logged-in user's folders under another folder.
            var retorno = _autenticadorComando.AlterarLocalPasta(codigoPastaOrigem, codigoPastaDestino, usuario.UsuarioAutenticador.Codigo);
            return retorno.ToJson();
        }

        [HttpGet]
        public string FerramentaPastaAplicativos()
        {
            return new FerramentaPastaAplicativosViewModel().ToJson();
        }

        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string ListarUsuarios()
        {
            // Only active users are returned, sorted by name.
            var usuarios = _autenticadorConsulta.CarregarUsuariosAtivos();
            var outVM = new UsuariosViewModel(usuarios.OrderBy(a => a.Nome).ToList());
            return outVM.ToJson();
        }

        /// <summary>
        /// The log is prepared from the user as loaded before the command runs. A user whose
        /// Bloqueado equals GeralEnum.Nao is logged as Bloqueio; any other value is logged as
        /// Desbloqueio.
        /// </summary>
        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string BloquearUsuario(int codigoUsuario)
        {
            var usuarioLogado = (System.Web.Security.Membership.GetUser() as UsuarioMembership).UsuarioAutenticador.Codigo;
            var usuario = _autenticadorConsulta.CarregarUsuario(codigoUsuario);
            var log = usuario.Bloqueado == GeralEnum.Nao ? UsuarioAutenticadorLogHelper.PrepararLog(usuario, usuarioLogado, Request.UserHostAddress, Request.UserHostName, OperacaoUsuarioLog.Bloqueio) :
                                                           UsuarioAutenticadorLogHelper.PrepararLog(usuario, usuarioLogado, Request.UserHostAddress, Request.UserHostName, OperacaoUsuarioLog.Desbloqueio);
            // Runs before the command and regardless of its outcome.
            _sessao.RemoverUsuariosBloqueio(codigoUsuario);
            var retorno = _autenticadorComando.BloquearUsuario(codigoUsuario);
            // The audit log is written only when the command succeeded and PrepararLog returned a
            // log. A failure while writing the log is recorded through Logger and does not change
            // the response.
            if (retorno.Sucesso && log != null)
            {
                try
                {
                    _autenticadorComando.GravarUsuarioLog(log);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            return retorno.ToJson();
        }

        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string RemoverUsuario(int codigoUsuario)
        {
            var usuarioLogado = (System.Web.Security.Membership.GetUser() as UsuarioMembership).UsuarioAutenticador.Codigo;
            // The user is loaded before removal so the log describes the record as it was.
            var usuario = _autenticadorConsulta.CarregarUsuario(codigoUsuario);
            var log = UsuarioAutenticadorLogHelper.PrepararLog(usuario, usuarioLogado, Request.UserHostAddress, Request.UserHostName, OperacaoUsuarioLog.Remocao);
            var retorno = _autenticadorComando.RemoverUsuario(codigoUsuario);
            if (retorno.Sucesso && log != null)
            {
                try
                {
                    _autenticadorComando.GravarUsuarioLog(log);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            return retorno.ToJson();
        }

        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string EditarUsuario(int codigoUsuario)
        {
            // Only native applications (no CodigoAutenticadorImportacao) that are not deleted are
            // offered, sorted by name.
            var aplicativos = _autenticadorConsulta.CarregarAplicativos().Where(ap => !ap.CodigoAutenticadorImportacao.HasValue && ap.Apagado == GeralEnum.Nao).OrderBy(ap => ap.Nome);
            var usuario = _autenticadorConsulta.CarregarUsuario(codigoUsuario);
            var modalOutput = new UsuarioAplicativosViewModel(usuario, aplicativos);
            // Re-projects each item to an AplicativoDalnoliaOV holding only name, code and the two
            // selection flags, which keeps the JSON small. The Select is deferred and runs when
            // ToJson enumerates it.
            modalOutput.TodosAplicativos = modalOutput.TodosAplicativos.Select(x => new AplicativoDalnoliaOV()
            {
                Nome = x.Nome,
                Codigo = x.Codigo,
                AplicativoUsuarioSelecionado = x.AplicativoUsuarioSelecionado,
                ItemSelecionado = x.ItemSelecionado
            });
            return modalOutput.ToJson();
        }


        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string CriarUsuario()
        {
            // Same application filter and projection as EditarUsuario, but without an existing
            // user to pre-select.
            var aplicativos = _autenticadorConsulta.CarregarAplicativos().Where(ap => !ap.CodigoAutenticadorImportacao.HasValue && ap.Apagado == GeralEnum.Nao).OrderBy(ap => ap.Nome);
            var modalOutput = new UsuarioAplicativosViewModel(aplicativos);
            modalOutput.TodosAplicativos = modalOutput.TodosAplicativos.Select(x => new AplicativoDalnoliaOV()
            {
                Nome = x.Nome,
                Codigo = x.Codigo,
                AplicativoUsuarioSelecionado = x.AplicativoUsuarioSelecionado,
                ItemSelecionado = x.ItemSelecionado
            });
            return modalOutput.ToJson();
        }


        [HttpPost]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string SalvarUsuario(UsuarioAutenticadorOV usuario)
        {
            var usuarioLogado = (System.Web.Security.Membership.GetUser() as UsuarioMembership).UsuarioAutenticador.Codigo;
            // Codigo 0 marks a new user, so the log records Adicao; any other code records
            // Alteracao. The query service is passed to PrepararLog as well, and the log is
            // prepared before the save.
            var log = UsuarioAutenticadorLogHelper.PrepararLog(usuario, usuarioLogado, Request.UserHostAddress, Request.UserHostName, usuario.Codigo == 0 ? OperacaoUsuarioLog.Adicao : OperacaoUsuarioLog.Alteracao, _autenticadorConsulta);
            var retorno = _autenticadorComando.SalvarUsuario(usuario);
            if (retorno.Sucesso && log != null)
            {
                try
                {
                    _autenticadorComando.GravarUsuarioLog(log);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            return retorno.ToJson();
        }

        [HttpPost]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string ValidaLoginUsuario(string login, int codigo)
        {
            // The login and the user's code are both forwarded, and the service decides whether
            // the login is acceptable.
            var retorno = _autenticadorConsulta.ValidaLoginUsuario(login, codigo);
            return retorno.ToJson();
        }

        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string FerramentaCadastroEdicaoUsuario()
        {
            // Unlike EditarUsuario and CriarUsuario, deleted native applications are not filtered
            // out here.
            var aplicativos = _autenticadorConsulta.CarregarAplicativos().Where(ap => !ap.CodigoAutenticadorImportacao.HasValue);
            return new FerramentaUsuarioEdicaoViewModel(aplicativos).ToJson();
        }

        [HttpPost]
        public string SalvarNovaSenha(string novaSenha, string senhaAtual)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // The current password is checked by the command service, not here.
            var retorno = _autenticadorComando.AlterarSenha(usuario.UsuarioAutenticador.Codigo, senhaAtual, novaSenha);
            return retorno.ToJson();
        }

        [HttpGet]
        [RestringirPorNivelAcesso(NivelAcesso.AdministradorGeral)]
        public string ResetarSenha(int codigoUsuario)
        {
            var usuarioLogado = (System.Web.Security.Membership.GetUser() as UsuarioMembership).UsuarioAutenticador.Codigo;
            // In this action the reset runs first and the user is loaded for the log afterwards,
            // the reverse of RemoverUsuario.
            var retorno = _autenticadorComando.ResetarSenha(codigoUsuario);
            var log = UsuarioAutenticadorLogHelper.PrepararLog(_autenticadorConsulta.CarregarUsuario(codigoUsuario), usuarioLogado, Request.UserHostAddress, Request.UserHostName, OperacaoUsuarioLog.ResetarSenha);
            if (retorno.Sucesso && log != null)
            {
                try
                {
                    _autenticadorComando.GravarUsuarioLog(log);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            return retorno.ToJson();
        }

        [HttpPost]
        public string SalvarPasta(int codigoPasta, int? codigoPastaPai, string descricao)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            if (usuario != null)
            {
                // The folder belongs to the logged-in user. A null codigoPastaPai makes it a
                // top-level folder, which CriarViewModelAplicativosUsuario shows on the home
                // screen.
                var retorno = _autenticadorComando.SalvarPasta(new PastaAutenticadorOV(codigoPasta, usuario.UsuarioAutenticador.Codigo, codigoPastaPai, descricao));
                return retorno.ToJson();
            }
            else
                return new { Sucesso = false, Mensagem = Geral.UsuarioNaoRecuperadoCache }.ToJson();
        }

        [HttpPost]
        public string RenomearPasta(int codigoPasta, string descricao)
        {
            // Renames by folder code alone; the logged-in user is not consulted.
            var retorno = _autenticadorComando.RenomearPasta(codigoPasta, descricao);
            return retorno.ToJson();
        }

        /// <summary>
        /// Returns the contents of a folder or of an imported authenticator, headed by the parent
        /// item from GetAplicativoPai. An anonymous call returns null.
        /// </summary>
        [HttpGet]
        public string GetAplicativosPorPastaAutenticador(int codigoAplicativoPasta, int tipoAplicativo)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            if (usuario != null)
            {
                // Enum.Parse on the number's text accepts any integer, defined or not. Every value
                // other than Pasta takes the authenticator branch here, while GetAplicativoPai
                // treats only Autenticador as an application.
                var tipoApp = (TipoAplicativo)Enum.Parse(typeof(TipoAplicativo), tipoAplicativo.ToString());
                UsuarioPastasAplicativosViewModel modalOutput = new UsuarioPastasAplicativosViewModel(GetAplicativoPai(codigoAplicativoPasta, tipoApp));
                if (tipoApp.Equals(TipoAplicativo.Pasta))
                {
                    // For a folder, its applications are added first and then its subfolders, so
                    // the client list shows applications before folders.
                    var paginaHome = _autenticadorConsulta.CarregarAplicativosPorPasta(codigoAplicativoPasta, usuario.UsuarioAutenticador.Codigo);
                    if (paginaHome.AplicativoDalnolia != null)
                        modalOutput.Aplicativos.AddRange(ConverterAplicativos(paginaHome.AplicativoDalnolia));

                    if (paginaHome.PastaAutenticador != null)
                        modalOutput.Aplicativos.AddRange(ConverterPastas(paginaHome.PastaAutenticador));
                }
                else
                {
                    // Loads the applications imported from that authenticator that are visible to
                    // this user.
                    var paginaHome = _autenticadorConsulta.CarregarAplicativosPorAutenticador(codigoAplicativoPasta, usuario.UsuarioAutenticador.Codigo);
                    if (paginaHome != null)
                        modalOutput.Aplicativos.AddRange(ConverterAplicativos(paginaHome));
                }

                return modalOutput.ToJson();
            }
            return null;
        }

        [HttpGet]
        public string GetAplicativosPorAutenticador(int codigoAutenticador)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            if (usuario != null)
            {
                // Same data as the authenticator branch above, but returned as a bare list with no
                // parent header.
                var paginaHome = _autenticadorConsulta.CarregarAplicativosPorAutenticador(codigoAutenticador, usuario.UsuarioAutenticador.Codigo);
                var modalOutput = ConverterAplicativos(paginaHome);
                return modalOutput.ToJson();
            }
            return null;
        }

        [HttpPost]
        public string RemoverPasta(int codigoPasta)
        {
            // Deletes by folder code alone; ownership is handled by the command service.
            var retorno = _autenticadorComando.RemoverPasta(codigoPasta);
            return retorno.ToJson();
        }

        #endregion

        #region Métodos Autenticação

        public ActionResult RecursoExterno(string redirect_uri, int codigoEmpresa)
        {
            lock (sync)
            {
                var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
                var guid = Guid.NewGuid().ToString();
                // This server's base URL. The receiving side appends
                // "/Autenticador/Autenticador/GuidValido?guid=" to it to reach GuidValido.
                var url = Request.Url.Scheme + "://" + Request.Url.Authority + Url.Content("~");
                var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}{1}{2}{3}{4}{5}{6}", usuario.NomeDoUsuario, Separador[0], url, Separador[0], codigoEmpresa, Separador[0], guid)));
                GuidsValidos.Add(guid, DateTime.Now);
                AtualizarListaGuidsValidos();
                // redirect_uri is used as given. Direcionar supplies an application URL ending in
                // "Bus/Apresentacao".
                return Redirect(string.Format("{0}/Autenticador/Autenticador/LiberarRecursoExterno?token={1}", redirect_uri, token));
            }
        }

        /// <summary>
        /// Receiving side of the handshake. It decodes the token, confirms the GUID with the
        /// issuer, checks that the user exists for the company and then signs in with a
        /// non-persistent forms cookie. Any failure sends the browser to Account/Login. Bad base64
        /// throws FormatException, and fewer than four fields throw IndexOutOfRangeException, both
        /// before the try block.
        /// </summary>
        [AllowAnonymous]
        public ActionResult LiberarRecursoExterno(string token)
        {
            var dadosToken = Encoding.UTF8.GetString(Convert.FromBase64String(token));
            var dadosSeparados = dadosToken.Split(Separador, StringSplitOptions.None);
            // Field 2, the company, is not checked for blanks here. A non-numeric value makes
            // Convert.ToInt32 throw inside the try, which ends at the login redirect.
            if (!string.IsNullOrWhiteSpace(dadosSeparados[0]) && !string.IsNullOrWhiteSpace(dadosSeparados[1]) && !string.IsNullOrWhiteSpace(dadosSeparados[3]) && ValidaGuidRecursoExterno(dadosSeparados[1] + "/Autenticador/Autenticador/GuidValido?guid=" + dadosSeparados[3]))
            {
                MembershipProviderGenerico membershipProvider = System.Web.Security.Membership.Provider as MembershipProviderGenerico;
                try
                {
                    // ValidaUsuario is available only on MembershipProviderGenerico; any other
                    // configured provider fails the sign-in.
                    if (membershipProvider != null && membershipProvider.ValidaUsuario(dadosSeparados[0], Convert.ToInt32(dadosSeparados[2])))
                    {
                        FormsAuthentication.SetAuthCookie(dadosSeparados[0],false);
                        return RedirectToActionPermanent("Index", "Home");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
            return RedirectToActionPermanent("Login", "Account");
        }

        /// <summary>
        /// Asks the issuer whether a GUID is valid. The call is made only when the URL's host
        /// matches a registered, non-deleted application. The request blocks on .Result, and
        /// network errors propagate to the caller.
        /// </summary>
        bool ValidaGuidRecursoExterno(string url)
        {
            if (!UrlDeAplicativoCadastrado(url))
                return false;
            using (var httpClient = new HttpClient())
            {
                using (var valor = httpClient.GetAsync(url).Result)
                {
                    using (HttpContent content = valor.Content)
                    {
                        string data = content.ReadAsStringAsync().Result;
                        // GuidValido returns a bool, which MVC writes as "True" or "False".
                        // Convert.ToBoolean accepts either case, and any other body throws
                        // FormatException.
                        return data != null && Convert.ToBoolean(data);
                    }
                }
            }
        }

        /// <summary>
        /// One-shot check: the GUID is removed whether or not it has expired, so a second call for
        /// the same GUID returns false. Example: issued at t and checked at t+45 s gives true;
        /// checked at t+65 s gives false.
        /// </summary>
        [AllowAnonymous]
        public bool GuidValido(string guid)
        {
            if (GuidsValidos.ContainsKey(guid))
            {
                // Both timestamps are DateTime.Now local time, so the difference is in local clock
                // time.
                var diferenca = DateTime.Now - GuidsValidos[guid];
                GuidsValidos.Remove(guid);
                return diferenca < timeSpamLimit;
            }
            return false;
        }

        /// <summary>
        /// Builds the target application's "Bus/Apresentacao" address with exactly one slash before
        /// it and hands it to RecursoExterno as the redirect address, together with the chosen
        /// company.
        /// </summary>
        [HttpGet]
        public ActionResult Direcionar(int codigo, int codigoAplicativo)
        {
            var apl = _autenticadorConsulta.CarregarAplicativoPorCodigo(codigoAplicativo);
            var url = apl.Url + (apl.Url.EndsWith("/") ? string.Empty : "/") + "Bus/Apresentacao";
            return RedirectToAction("RecursoExterno", new { redirect_uri = url, codigoEmpresa = codigo });
        }

        [HttpGet]
        public ActionResult EscolherEmpresa(int codigo)
        {
            var apl = _autenticadorConsulta.CarregarAplicativoPorCodigo(codigo);
            // The company list comes from the remote host at the application's URL.
            var empresas = _autenticadorConsulta.ConsultarEmpresasHostRemoto(apl.Url);
            return View(empresas);
        }

        #endregion

        #region Integração externa - Importar Aplicativos

        /// <summary>
        /// Anonymous endpoint for a remote authenticator. The token is the base64 GuidValido URL
        /// produced by GerarTokenImportacao on the caller. The URL must be absolute http or https
        /// and must pass the GuidValido callback at a registered host. An empty string is returned
        /// on every failure and also when there are no applications, and
        /// ImportarAplicativosAutenticador treats that as an empty import.
        /// </summary>
        [AllowAnonymous]
        public string ImportarAplicativos(string token)
        {
            if (!string.IsNullOrWhiteSpace(token) && token.IsBase64String())
            {
                var url = Encoding.UTF8.GetString(Convert.FromBase64String(token));
                if (CheckUrlToken(url) && ValidaGuidRecursoExterno(url))
                {
                    var aplicativos = _autenticadorConsulta.ImportarAplicativosAutenticador();
                    if (aplicativos != null && aplicativos.Any())
                    {
                        return aplicativos.ToJson();
                    }
                }
            }
            return string.Empty;
        }

        [HttpGet]
        public string CarregarConfiguracoesAutenticadorExterno(AplicativoViewModel aplicativoVM)
        {
            // Same URL building as AtualizarListaAplicativosAutenticador, but it targets
            // CarregarPermissoesUsuarioAplicativosExternos on the remote server.
            aplicativoVM.Url += aplicativoVM.Url.Last() == '/' ? string.Empty : "/";
            var url = aplicativoVM.Url.Trim() + "Autenticador/Autenticador/CarregarPermissoesUsuarioAplicativosExternos?token=" + GerarTokenImportacao();
            var retorno = CarregarPermissoesAplicativosAutenticador(url);
            return retorno.ToJson();
        }

        /// <summary>
        /// Uses the same token validation as ImportarAplicativos and answers with a user serialized
        /// as JSON, or an empty string.
        /// </summary>
        [AllowAnonymous]
        public string CarregarPermissoesUsuarioAplicativosExternos(string token)
        {
            if (!string.IsNullOrWhiteSpace(token) && token.IsBase64String())
            {
                var url = Encoding.UTF8.GetString(Convert.FromBase64String(token));
                if (CheckUrlToken(url) && ValidaGuidRecursoExterno(url))
                {
                    var usuario = _autenticadorConsulta.CarregaUsuarioPorLogin("EXEMPLO");
                    if (usuario != null)
                    {
                        return usuario.ToJson();
                    }
                }
            }
            return string.Empty;
        }



        #endregion

        #region Funçễos auxiliares
        /// <summary>
        /// Fetches the remote response. An empty or non-JSON answer becomes a failure carrying the
        /// ImportarAplicativosVazio message.
        /// </summary>
        private RespostaComando CarregarPermissoesAplicativosAutenticador(string url)
        {
            var aplicativosJson = ImportarAplicativosAutenticadorExterno(url);
            if (!string.IsNullOrWhiteSpace(aplicativosJson) && aplicativosJson.IsJson())
                return null; 
            else
                return new RespostaComando { Sucesso = false, MensagemErro = Geral.ImportarAplicativosVazio };
        }


        private string GerarTokenImportacao()
        {
            lock (sync)
            {
                var guid = Guid.NewGuid().ToString();
                var urlBaseToken = Request.Url.Scheme + "://" + Request.Url.Authority + Url.Content("~") + "Autenticador/Autenticador/GuidValido?guid=" + guid;
                var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(urlBaseToken));
                GuidsValidos.Add(guid, DateTime.Now);
                AtualizarListaGuidsValidos();
                return token;
            }
        }

        private bool CheckUrlToken(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme.Equals(Uri.UriSchemeHttp) || uri.Scheme.Equals(Uri.UriSchemeHttps));
        }

        private bool UrlDeAplicativoCadastrado(string url)
        {
            Uri uri, uriAplicativo;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && _autenticadorConsulta.CarregarAplicativos().Any(a => a.Apagado == GeralEnum.Nao
                && Uri.TryCreate(a.Url, UriKind.Absolute, out uriAplicativo) && uriAplicativo.Authority.Equals(uri.Authority, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// On valid JSON the list is handed to the command service with the parent authenticator's
        /// code. An empty or non-JSON response returns a failure without calling the service.
        /// </summary>
        private RespostaComando ImportarAplicativosAutenticador(int codigoAutenticadorPai, string url)
        {
            var aplicativosJson = ImportarAplicativosAutenticadorExterno(url);
            if (!string.IsNullOrWhiteSpace(aplicativosJson) && aplicativosJson.IsJson())
            {
                var aplicativos = aplicativosJson.JsonToObject<IEnumerable<AplicativoDalnolia>>();
                return _autenticadorComando.ImportarAplicativosAutenticadorExterno(codigoAutenticadorPai, aplicativos);
            }
            else
                return new RespostaComando { Sucesso = false, MensagemErro = Geral.ImportarAplicativosVazio };
        }

        /// <summary>
        /// Sends a GET when corpo is null and a POST with corpo otherwise, blocking on .Result. The
        /// body text is returned whatever the HTTP status. Any exception, including the
        /// AggregateException that .Result raises, is logged and turned into an empty string.
        /// </summary>
        private string ImportarAplicativosAutenticadorExterno(string url, HttpContent corpo = null)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    using (var valor = (corpo == null ? httpClient.GetAsync(url) : httpClient.PostAsync(url, corpo)).Result)
                    {
                        using (HttpContent content = valor.Content)
                        {
                            return content.ReadAsStringAsync().Result;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Token fields are: 0 the user's link GUID, 1 the issuer's base URL, 2 the check GUID.
        /// Field 1 is joined to the GuidValido path without an added slash, unlike
        /// LiberarRecursoExterno, which inserts one. Every failure, including an unknown GUID that
        /// leaves usuario null, is logged and yields null.
        /// </summary>
        [AllowAnonymous]
        public string ImportarAcessosUsuario(string token)
        {
            try
            {
                var dadosToken = Encoding.UTF8.GetString(Convert.FromBase64String(token));
                var dadosSeparados = dadosToken.Split(Separador, StringSplitOptions.None);
                if (!string.IsNullOrWhiteSpace(dadosSeparados[0]) && !string.IsNullOrWhiteSpace(dadosSeparados[1]) && !string.IsNullOrWhiteSpace(dadosSeparados[2])
                    && ValidaGuidRecursoExterno(dadosSeparados[1] + "Autenticador/Autenticador/GuidValido?guid=" + dadosSeparados[2]))
                {
                    var guidUsuario = dadosSeparados[0].ToString();
                    var usuario = _autenticadorConsulta.ConsultaUsuarioPorGuid(guidUsuario);
                    var objUsuario = _autenticadorConsulta.CarregarUsuario(usuario.Codigo);
                    return objUsuario.ToJson();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return null;
        }


        /// <summary>
        /// Token fields are: 0 the folder code, 1 the issuer's base URL, 2 the check GUID. There is
        /// no try block, so bad base64 or a non-numeric folder code throws out of the action.
        /// </summary>
        [AllowAnonymous]
        public string ImportarAplicativosPorPasta(string token)
        {
            var dadosToken = Encoding.UTF8.GetString(Convert.FromBase64String(token));
            var dadosSeparados = dadosToken.Split(Separador, StringSplitOptions.None);
            if (!string.IsNullOrWhiteSpace(dadosSeparados[0]) && !string.IsNullOrWhiteSpace(dadosSeparados[1]) && !string.IsNullOrWhiteSpace(dadosSeparados[2])
                && ValidaGuidRecursoExterno(dadosSeparados[1] + "Autenticador/Autenticador/GuidValido?guid=" + dadosSeparados[2]))
            {
                var codigoPasta = int.Parse(dadosSeparados[0].ToString());
                var paginahome = _autenticadorConsulta.ConsultarAplicativosPorPasta(codigoPasta);
                return paginahome.ToJson();
            }
            return null;
        }

        /// <summary>
        /// Builds the home screen model and serves both the local user and a user returned by a
        /// remote authenticator.
        /// </summary>
        private AplicativoUsuarioViewModel CriarViewModelAplicativosUsuario(UsuarioAutenticador objUsuarioAutenticador, UsuarioMembership usuario)
        {
            // The two flags come from NivelAcesso: AdministradorGeral and Administrador. The
            // company text is empty when Empresa is null.
            AplicativoUsuarioViewModel modalOutput = new AplicativoUsuarioViewModel(usuario.NivelAcesso == NivelAcesso.AdministradorGeral, usuario.NivelAcesso == NivelAcesso.Administrador, usuario.NomeDoUsuario, usuario.Empresa != null ? usuario.Empresa.Descricao : string.Empty);

            if (objUsuarioAutenticador != null)
            {
                // Top-level folders (CodigoPastaPai null) are added to the home list before any
                // applications.
                if (objUsuarioAutenticador.PastasAutenticador != null && objUsuarioAutenticador.PastasAutenticador.Count > 0)
                    modalOutput.Data.AplicativosHome.AddRange(ConverterPastas(objUsuarioAutenticador.PastasAutenticador.Where(r => r.CodigoPastaPai == null)));

                if (objUsuarioAutenticador.UsuarioAplicativos != null)
                {
                    modalOutput.Data.TodosAplicativos = objUsuarioAutenticador.UsuarioAplicativos.Select(x => x.AplicativoDalnolia.Codigo).Distinct().ToList();

                    // Favourites include any linked application flagged "T", deleted ones
                    // included.
                    var aplicativosFavoritos = objUsuarioAutenticador.UsuarioAplicativos.Where(r => r.Favorito.Equals("T") && r.AplicativoDalnolia != null).Select(x => x.AplicativoDalnolia);
                    if (aplicativosFavoritos != null && aplicativosFavoritos.Any())
                        modalOutput.Data.AplicativosFavoritos.AddRange(ConverterAplicativos(aplicativosFavoritos));

                    var agrupadorAplicativos = objUsuarioAutenticador.UsuarioAplicativos.Where(r => r.PastaAutenticador == null && r.AplicativoDalnolia != null && r.AplicativoDalnolia.Apagado == GeralEnum.Nao && ((!r.AplicativoDalnolia.CodigoAutenticadorImportacao.HasValue) || (r.AplicativoDalnolia.CodigoAutenticadorImportacao.HasValue && r.VisivelHome == "T"))).Select(x => x.AplicativoDalnolia);
                    if (agrupadorAplicativos != null && agrupadorAplicativos.Any())
                        modalOutput.Data.AplicativosHome.AddRange(ConverterAplicativos(agrupadorAplicativos));
                }
            }

            return modalOutput;
        }

        /// <summary>
        /// This is an iterator, so the body, including Membership.GetUser, runs only when the
        /// caller enumerates the result. UsuarioAutenticador is filled with the logged-in user's
        /// code, not the application's owner. A null input yields an empty sequence. With no
        /// logged-in user, enumerating a non-empty input throws NullReferenceException.
        /// </summary>
        private IEnumerable<AplicativoViewModel> ConverterAplicativos(IEnumerable<AplicativoDalnolia> aplicativos)
        {
            UsuarioMembership usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            if (aplicativos != null)
            {
                foreach (var app in aplicativos)
                {
                    yield return new AplicativoViewModel
                    {
                        Nome = app.Nome,
                        Apagado = app.Apagado,
                        Autenticador = app.Autenticador,
                        Codigo = app.Codigo,
                        Cor = app.Cor,
                        Icone = app.Icone,
                        PermitirTodosUsuarios = app.PermitirTodosUsuarios,
                        Url = app.Url,
                        Tipo = app.Autenticador == GeralEnum.Sim ? TipoAplicativo.Autenticador.GetHashCode() : TipoAplicativo.Aplicativo.GetHashCode(),
                        ItemSelecionado = false,
                        CodigoAutenticadorImportacao = app.CodigoAutenticadorImportacao,
                        NomeAplicativoAutenticador = app.AplicativoAutenticador?.Nome,
                        AplicativoUsuarioSelecionado = false,
                        FlagAppSistema = app.FlagAppSistema == GeralEnum.Sim,
                        UsuarioAutenticador = usuario.UsuarioAutenticador.Codigo,
                        FlagAppSilverlight = app.FlagAppSilverlight == GeralEnum.Sim
                    };
                }
            }
        }

        /// <summary>
        /// Folders are shown as items with a fixed Cor, a fixed Icone and the Pasta type.
        /// GetAplicativoPai and ConsultaAplicativosPorPastaAutenticador build the same shape, so
        /// the three must stay in step.
        /// </summary>
        private IEnumerable<AplicativoViewModel> ConverterPastas(IEnumerable<PastaAutenticador> pastasAutenticador)
        {
            if (pastasAutenticador != null)
            {
                foreach (var pasta in pastasAutenticador)
                {
                    yield return new AplicativoViewModel
                    {
                        Nome = pasta.Descricao,
                        Codigo = pasta.Codigo,
                        Cor = "autenticador",
                        Icone = "glyphicon glyphicon-globe",
                        Tipo = TipoAplicativo.Pasta.GetHashCode(),
                    };
                }
            }
        }

        /// <summary>
        /// Assigns a deferred Select, not a materialized list, and stores the updated membership
        /// user in the session cache. Nothing changes when the user or its application list is
        /// null.
        /// </summary>
        private void SetarAplicativosUsuarioLogado(UsuarioAutenticador objUsuarioAutenticador, UsuarioMembership usuario)
        {
            if (objUsuarioAutenticador != null && objUsuarioAutenticador.UsuarioAplicativos != null)
            {
                usuario.Aplicativos = objUsuarioAutenticador.UsuarioAplicativos.Select(r => r.AplicativoDalnolia);
                _sessao.AdicionarUsuarioCache(usuario);
            }
        }

        /// <summary>
        /// Only Autenticador loads an application; every other type, Aplicativo included, is looked
        /// up as a folder. A missing record makes the property reads throw NullReferenceException.
        /// </summary>
        private AplicativoViewModel GetAplicativoPai(int codigoAplicativoPasta, TipoAplicativo tipoAplicativoPai)
        {

            if (tipoAplicativoPai.Equals(TipoAplicativo.Autenticador))
            {
                var app = _autenticadorConsulta.CarregarAplicativoPorCodigo(codigoAplicativoPasta);
                return new AplicativoViewModel
                {
                    Nome = app.Nome,
                    Apagado = app.Apagado,
                    Autenticador = app.Autenticador,
                    Codigo = app.Codigo,
                    Cor = app.Cor,
                    Icone = app.Icone,
                    PermitirTodosUsuarios = app.PermitirTodosUsuarios,
                    Url = app.Url,
                    Tipo = app.Autenticador == GeralEnum.Sim ? TipoAplicativo.Autenticador.GetHashCode() : TipoAplicativo.Aplicativo.GetHashCode(),
                    ItemSelecionado = false
                };
            }
            else
            {
                var pasta = _autenticadorConsulta.CarregarPastaPorCodigo(codigoAplicativoPasta);
                return new AplicativoViewModel
                {
                    Nome = pasta.Descricao,
                    Codigo = pasta.Codigo,
                    Cor = "autenticador",
                    Icone = "glyphicon glyphicon-globe",
                    Tipo = TipoAplicativo.Pasta.GetHashCode(),
                };
            }
        }

        /// <summary>
        /// Keeps only entries younger than timeSpamLimit. Example: entries aged 10 s and 70 s leave
        /// only the 10 s one.
        /// </summary>
        private void AtualizarListaGuidsValidos()
        {
            List<KeyValuePair<string, DateTime>> tokensValidos = new List<KeyValuePair<string, DateTime>>();

            var itens = from v in GuidsValidos
                        where (DateTime.Now - v.Value < timeSpamLimit)
                        select v;

            // itens is a deferred query over GuidsValidos itself, so the survivors must be held in
            // tokensValidos before Clear runs; otherwise the source would already be empty when
            // the query is read.
            if (itens != null && itens.Any())
                tokensValidos = itens.CloneList();


            GuidsValidos.Clear();

            foreach (var pair in tokensValidos)
            {
                GuidsValidos.Add(pair.Key, pair.Value);
            }
        }
        #endregion

        [HttpGet]
        public string LoginAplicativoAutenticador()
        {
            return new LoginAutenticadorViewModel().ToJson();
        }

        /// <summary>
        /// Links a remote account to the logged-in user. The token "guid;login;password" is POSTed
        /// to the remote ValidaUsuarioExterno, and on success the remote user's Guid is saved as a
        /// link for application CodigoApp. The remote host must be registered before any request is
        /// sent.
        /// </summary>
        [HttpPost]
        public string LoginExterno(string Login, string Senha, int CodigoApp, string UrlApp)
        {
            string guid = Guid.NewGuid().ToString();
            var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(guid + Separador[0] + Login + Separador[0] + Senha));
            GuidsValidos.Add(guid, DateTime.Now);
            AtualizarListaGuidsValidos();

            // An empty UrlApp makes Last() throw InvalidOperationException.
            UrlApp += UrlApp.Last() == '/' ? string.Empty : "/";
            var url = UrlApp.Trim() + "Autenticador/Autenticador/ValidaUsuarioExterno";
            if (!UrlDeAplicativoCadastrado(url))
                return new RespostaComando { Sucesso = false, MensagemErro = "Aplicativo não cadastrado" }.ToJson();
            var aplicativosJson = ImportarAplicativosAutenticadorExterno(url, new FormUrlEncodedContent(new Dictionary<string, string> { { "token", token } }));
            // The remote answer is a RespostaComando whose Objeto carries the remote user.
            var objRetorno = aplicativosJson.JsonToObject<RespostaComando>();
            if (objRetorno.Sucesso)
            {
                var objUsuarioMemb = System.Web.Security.Membership.GetUser() as UsuarioMembership;
                // Objeto is serialized again and parsed as UsuarioAutenticador so its Guid can be
                // read.
                var objUsuario = objRetorno.Objeto.ToJson().JsonToObject<UsuarioAutenticador>();
                var vinculoUsuario = _autenticadorComando.SalvarVinculoUsuarioAplicativo(objUsuario.Guid, CodigoApp, objUsuarioMemb.UsuarioAutenticador.Codigo);
                // The link list on the membership user is reloaded after the save, whether or not
                // the save succeeded.
                objUsuarioMemb.UsuarioAutenticador.VinculoUsuarios = _autenticadorConsulta.CarregarVinculoUsuarioTodos(objUsuarioMemb.UsuarioAutenticador.Codigo).ToList();

                if (vinculoUsuario.Sucesso)
                    return new RespostaComando { Sucesso = true }.ToJson();
                else
                    return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao vincular aplicativo usuário" }.ToJson();
            }
            else
                return new RespostaComando { Sucesso = false, MensagemErro = "Usuário inexistênte" }.ToJson();
        }

        /// <summary>
        /// Receiving side of LiberarRecursoExterno's sibling flow LoginExterno. Field 1 is the
        /// login, upper-cased, and field 2 is the password, hashed with GerarMD5 before lookup. The
        /// found user is returned in Objeto, and every other outcome returns Sucesso false. Bad
        /// base64 or too few fields throw before the try block.
        /// </summary>
        [AllowAnonymous]
        public string ValidaUsuarioExterno(string token)
        {
            var dadosToken = Encoding.UTF8.GetString(Convert.FromBase64String(token));
            var dadosSeparados = dadosToken.Split(Separador, StringSplitOptions.None);
            if (!string.IsNullOrWhiteSpace(dadosSeparados[1]) && !string.IsNullOrWhiteSpace(dadosSeparados[2]))
            {
                try
                {
                    var usuarioAutenticador = _autenticadorConsulta.CarregarUsuarioAutenticadorPorLoginESenha(dadosSeparados[1].ToUpper(), dadosSeparados[2].GerarMD5());
                    if (usuarioAutenticador != null)
                    {
                        return new RespostaComando { Sucesso = true, Objeto = usuarioAutenticador }.ToJson();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
            return new RespostaComando { Sucesso = false }.ToJson();
        }

        /// <summary>
        /// Shows the home screen of a remote authenticator for the logged-in user. It finds the
        /// saved link GUID for the application, sends "linkGuid;baseUrl;checkGuid" to the remote
        /// ImportarAcessosUsuario, and builds the model with the same helper used locally. No link
        /// gives Sucesso false, and any exception is logged and gives Sucesso false.
        /// </summary>
        [HttpGet]
        public string GetAplicativosPorAutenticadorNovo(int codigoAplicativo, string url)
        {
            try
            {
                //INTEGRAÇÃO AUTENTICADOR
                var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
                var vinculoUsuario = _autenticadorConsulta.ConsultaGuidPorAplicativo(usuario.UsuarioAutenticador.Codigo, codigoAplicativo);
                if (vinculoUsuario != null)
                {
                    // The remote side builds its GuidValido callback by appending a path directly
                    // to this value.
                    var urlBase = Request.Url.Scheme + "://" + Request.Url.Authority + Url.Content("~");
                    string guid = Guid.NewGuid().ToString();
                    var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(vinculoUsuario.Guid.ToString() + Separador[0] + urlBase + Separador[0] + guid));
                    GuidsValidos.Add(guid, DateTime.Now);
                    AtualizarListaGuidsValidos();

                    url += url.Last() == '/' ? string.Empty : "/";
                    var urlApp = url.Trim() + "Autenticador/Autenticador/ImportarAcessosUsuario?token=" + token;
                    var aplicativosJson = ImportarAplicativosAutenticadorExterno(urlApp);
                    var objUsuario = aplicativosJson.JsonToObject<UsuarioAutenticador>();
                    var modal = CriarViewModelAplicativosUsuario(objUsuario, usuario);
                    // CodigoUsuarioAutenticador is the remote user's code, so follow-up calls act
                    // as that user on the remote server.
                    UsuarioPastasAplicativosViewModel mainRetorno = new UsuarioPastasAplicativosViewModel(GetAplicativoPai(codigoAplicativo, TipoAplicativo.Autenticador))
                    {
                        AplicativosFavoritos = modal.Data.AplicativosFavoritos,
                        AplicativosHome = modal.Data.AplicativosHome,
                        CodigoUsuarioAutenticador = objUsuario.Codigo
                    };
                    return new RespostaComando { Sucesso = true, Objeto = mainRetorno }.ToJson();
                }
                return new RespostaComando { Sucesso = false }.ToJson();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new RespostaComando { Sucesso = false }.ToJson();
            }
        }

        /// <summary>
        /// Fetches one folder from a remote authenticator by sending "folderCode;baseUrl;checkGuid"
        /// to its ImportarAplicativosPorPasta. A null result gives Sucesso false, while an
        /// exception is logged and returns null, unlike GetAplicativosPorAutenticadorNovo.
        /// </summary>
        [HttpGet]
        public string ConsultaAplicativosPorPastaAutenticador(int codigoPasta, string url)
        {
            try
            {
                var urlBase = Request.Url.Scheme + "://" + Request.Url.Authority + Url.Content("~");
                string guid = Guid.NewGuid().ToString();
                string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(codigoPasta.ToString() + Separador[0] + urlBase + Separador[0] + guid));
                GuidsValidos.Add(guid, DateTime.Now);
                AtualizarListaGuidsValidos();

                url += url.Last() == '/' ? string.Empty : "/";
                var urlApp = url.Trim() + "Autenticador/Autenticador/ImportarAplicativosPorPasta?token=" + token;
                var aplicativosJson = ImportarAplicativosAutenticadorExterno(urlApp);
                var retorno = aplicativosJson.JsonToObject<AcessosUsuarioOV>();
                if (retorno != null)
                {
                    var pasta = new AplicativoViewModel
                    {
                        Nome = retorno.Pasta.Descricao,
                        Codigo = retorno.Pasta.Codigo,
                        Cor = "autenticador",
                        Icone = "glyphicon glyphicon-globe",
                        Tipo = TipoAplicativo.Pasta.GetHashCode(),
                    };

                    UsuarioPastasAplicativosViewModel mainRetorno = new UsuarioPastasAplicativosViewModel(pasta)
                    {
                        CodigoUsuarioAutenticador = retorno.Pasta.CodigoUsuarioAutenticador
                    };

                    // The home list is replaced with a new list before filling it; subfolders go
                    // first, then applications.
                    mainRetorno.AplicativosHome = new List<AplicativoViewModel>();

                    if (retorno.Pastas != null && retorno.Pastas.Count > 0)
                        mainRetorno.AplicativosHome.AddRange(ConverterPastas(retorno.Pastas));

                    if (retorno.Aplicativos != null && retorno.Aplicativos.Count > 0)
                        mainRetorno.AplicativosHome.AddRange(ConverterAplicativos(retorno.Aplicativos.Select(a => a.AplicativoDalnolia).ToList()));

                    return new RespostaComando { Sucesso = true, Objeto = mainRetorno }.ToJson();
                }
                return new RespostaComando { Sucesso = false, Objeto = retorno }.ToJson();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Builds the login URL for a target application: "&lt;base&gt;Account/Login?token="
        /// followed by the base64 of "guid;user;empresa;url;Logout;gisUser". The user comes from
        /// the parameter or, when absent, from the logged-in user, and gisUser defaults to -1.
        /// Exceptions are logged and returned as Sucesso false with the message in Objeto.
        /// </summary>
        [HttpPost]
        public string AutenticadorAplicativo(int? UsuarioAutenticador, string Url, int CodigoEmpresa, bool Logout, bool AppExterno, string urlRequest, int? UsuarioGis)
        {
            try
            {
                var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
                int codigoUsuario = -1;
                if (UsuarioAutenticador.HasValue)
                {
                    codigoUsuario = UsuarioAutenticador.Value;
                }
                else codigoUsuario = usuario.UsuarioAutenticador.Codigo;

                var codigoUsuarioGis = -1;
                if (UsuarioGis.HasValue)
                    codigoUsuarioGis = UsuarioGis.Value;

                var guid = Guid.NewGuid().ToString();
                GuidsValidos.Add(guid, DateTime.Now);
                AtualizarListaGuidsValidos();

                var emulaValue = false;
                if (Url.Contains("{E}"))
                {
                    var urlServidor = Url.Replace("{E}", "|").Split('|');
                    if (urlServidor.Count(x => x != string.Empty) > 1)
                    {
                        var interno = urlServidor[0];
                        var externo = urlServidor[1];
                        if (UrlRequestInterno(urlRequest))
                        {
                            if (interno.Contains("{IP}"))
                            {
                                Url = interno.Replace("{IP}", "0.0.0.0");
                                emulaValue = true;
                            }
                            else
                                Url = interno + "{E}";
                        }
                        else
                            Url = externo + "{E}";
                    }
                }
                var url = Url;
                var apresentacoesPartes = Url.Replace("{E}", string.Empty).Trim().Split('/');
                string host = apresentacoesPartes[2];
                string hostOriginal = apresentacoesPartes[2];
                // The host is swapped for this machine's first IPv4 address only for an internal
                // application without "{E}", or when "{IP}" was substituted.
                if ((!AppExterno && !Url.Contains("{E}")) || emulaValue)
                {
                    var ips = Dns.GetHostAddresses(Dns.GetHostName());
                    if (ips != null)
                    {
                        // AddressFamily "InterNetwork" is IPv4.
                        var ip = ips.FirstOrDefault(x => x.AddressFamily.ToString() == "InterNetwork");
                        // When urlRequest already equals the original host:port, the URL is left
                        // as it is.
                        if (ip != null && urlRequest != hostOriginal)
                        {
                            var porta = urlRequest.Split(':')[1];
                            var partesUrlRequest = hostOriginal.Split(':');
                            // Only the host name is replaced inside url, so the token keeps the
                            // original port. The base in host uses the request's port.
                            url = url.Replace(partesUrlRequest[0], ip.ToString());
                            host = ip.ToString() + (!string.IsNullOrWhiteSpace(porta) ? ":" + porta : string.Empty);
                        }
                    }
                }

                // A Url containing both "Client" and ".aspx" takes its base path from the
                // CaminhoApresentacaoRaiz setting.
                if (Url.Contains("Client") && Url.Contains(".aspx"))
                {
                    var camConfigSilverLight = ConfigurationManager.AppSettings["CaminhoApresentacaoRaiz"];
                    Url = "//" + host + camConfigSilverLight + "/";
                }
                else
                {
                    if (!(apresentacoesPartes.Length > 4))
                        Url = "//" + host + "/" + apresentacoesPartes[3] + "/";
                    else
                        Url = "//" + host + "/" + apresentacoesPartes[3] + "/" + apresentacoesPartes[4] + "/";
                }

                // A CodigoEmpresa of 0 means the logged-in user's company.
                var empresa = CodigoEmpresa == 0 ? usuario.CodigoEmpresa : CodigoEmpresa;
                var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", guid, Separador[0], codigoUsuario, Separador[0], empresa, Separador[0], url.Replace("{E}", string.Empty), Separador[0], Logout, Separador[0], codigoUsuarioGis)));
                var montaurl = string.Format("{0}Account/Login?token={1}", Url, token);

                return new RespostaComando { Sucesso = true, Objeto = montaurl }.ToJson();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new RespostaComando { Sucesso = false, Objeto = e.Message }.ToJson();
            }
        }

        private bool UrlRequestInterno(string urlRequest)
        {
            //identifica se o request foi feito via IP ou Rede Interna
            if (urlRequest.Contains("localhost")) return true;
            List<string> Redes = new List<string>() { "10.0", "128.0", "169.254", "172.16", "192.168" };
            var url = urlRequest.Replace("//", string.Empty).Split('/')[0].Split('.');
            return Redes.Any(x => x == url[0] + "." + url[1]);

        }

        /// <summary>
        /// Simpler token for the same login target: "guid;user;company;Url;False;user", with the
        /// user's code in both user positions and the base path taken from CaminhoApresentacaoRaiz.
        /// A null Empresa throws, which is caught and returned as Sucesso false.
        /// </summary>
        [HttpPost]
        public string AutenticadorAplicativoBus(string Url, string urlRequest)
        {
            try
            {
                var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
                var codigoUsuario = usuario.UsuarioAutenticador.Codigo;

                var guid = Guid.NewGuid().ToString();
                GuidsValidos.Add(guid, DateTime.Now);
                AtualizarListaGuidsValidos();

                var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}", guid, Separador[0], codigoUsuario, Separador[0], usuario.Empresa.Codigo, Separador[0], Url, Separador[0], false, Separador[0], codigoUsuario)));
                var camConfigSilverLight = ConfigurationManager.AppSettings["CaminhoApresentacaoRaiz"];
                var montaurl = string.Format(camConfigSilverLight + "/Account/Login?token={0}", token);

                return new RespostaComando { Sucesso = true, Objeto = montaurl }.ToJson();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new RespostaComando { Sucesso = false, Objeto = e.Message }.ToJson();
            }
        }

        [HttpPost]
        public string MoverItemParaHome(int codigoAplicativo, int tipo)
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // tipo is passed to the command service as a raw integer.
            var retorno = _autenticadorComando.MoverItemParaHome(codigoAplicativo, tipo, usuario.UsuarioAutenticador.Codigo);
            return retorno.ToJson();
        }

        [HttpGet]
        public string ConsultaUsuarioLogado()
        {
            var usuario = System.Web.Security.Membership.GetUser() as UsuarioMembership;
            // Returns an anonymous object with the company's Apelido, or an empty string when
            // there is no company.
            return new { Nome = usuario.NomeDoUsuario, Empresa = usuario.Empresa != null ? usuario.Empresa.Apelido : string.Empty, TipoUsuario = usuario.TipoUsuario, ConnectionID = usuario.ConnectionID, CodigoEmpresa = usuario.CodigoEmpresa }.ToJson();
        }
    }
}
