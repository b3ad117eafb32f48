/*
 * Serves the authenticator's read queries for users, applications, folders, user links, companies,
 * filters and login events, and runs the forgotten-password flow, behind two service interfaces.
 * Most methods pass an OData query or a specification to the shared
 * IConsultaEntidadesDominioServico, naming the navigation paths to load with it. Vehicle,
 * control-group, permission and line lookups go through the cache object, which the constructor
 * builds over the database object. Nearly every public method catches any exception, logs it and
 * returns null or an empty list, so callers must handle both. The password flow runs from
 * ProcessoEsqueceuSenha to GerarNovaSenhaUsuario to EnviarEmailRecuperacaoSenha, storing the new
 * value before it sends any email.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.ObjetoValor;
using Dominio.Geral.Entidades;
using Dominio.Autenticador.Contratos.Dados;
using Dominio.Autenticador.Especificacao;
using Dominio.Geral.Especificacoes;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.OData.Query;
using InfraEstrutura.Utils;
using System.Configuration;
using System.Net.Mail;
using System.Net;
using Dominio.Autenticador.Comum;

namespace Dominio.Autenticador.Servicos.Dados
{
    [ActiveClassUnityDados]
    public sealed class AutenticadorConsultaServicoDados : IAutenticadorConsultaServicoDados, IAutenticadorConsultaServicoDadosBDCache, IDisposable
    {
        /// <summary>
        /// Shared query service used directly by most methods; the same instance is handed to the
        /// database object, and Dispose releases it.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<ContextoComum> _servicoContextoComumBD;

        /// <summary>
        /// Database-backed helper for queries and commands not expressed through OData, such as
        /// dashboard users and password updates; the cache object reads from it on a miss.
        /// </summary>
        private readonly AutenticadorConsultaServicoDadosBD _ServicoComumBD;
        /// <summary>
        /// Cache layer over _ServicoComumBD; vehicles, control groups, permissions and lines are
        /// read only through it.
        /// </summary>
        private readonly AutenticadorConsultaServicoDadosCache _ServicoComumCache;
        /// <summary>
        /// Dapper repository for the dashboard tables; in this class only CarregarVinculoUsuario
        /// queries it directly.
        /// </summary>
        private IRepositoryDapperDashboard _repositoryDapperMysql;

        /// <summary>
        /// The database object must be built before the cache object, because the cache receives it
        /// as its source; repositoryDapper is only forwarded to the database object.
        /// </summary>
        public AutenticadorConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoComum> servicoComumBD, ICache cache,
                                                IRepositoryDapperDashboard repositoryDapperMysql, IRepositoryDapper repositoryDapper)
        {
            this._servicoContextoComumBD = servicoComumBD;
            this._repositoryDapperMysql = repositoryDapperMysql;
            this._ServicoComumBD = new AutenticadorConsultaServicoDadosBD(servicoComumBD, repositoryDapperMysql, repositoryDapper);
            this._ServicoComumCache = new AutenticadorConsultaServicoDadosCache(_ServicoComumBD, cache);
        }

        /// <summary>
        /// Loads AplicativoAutenticador and AplicativosImportados with each application; on failure
        /// it returns an empty list rather than null, unlike most methods here.
        /// </summary>
        public IEnumerable<AplicativoDalnolia> CarregarAplicativosDalnolia(ODataQueryOptions filtro)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<AplicativoDalnolia>(filtro, ap => ap.AplicativoAutenticador, ap => ap.AplicativosImportados);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<AplicativoDalnolia>();
            }
        }

        /// <summary>
        /// The OData options alone decide which links are returned; no related entities are loaded,
        /// and failure yields null.
        /// </summary>
        public IEnumerable<UsuarioAplicativos> CarregarUsuarioAplicativos(ODataQueryOptions filtro)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<UsuarioAplicativos>(filtro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }

        }

        public IEnumerable<UsuarioAutenticador> CarregarUsuariosAtivos(ODataQueryOptions filtro)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<UsuarioAutenticador>(filtro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }

        }
        /// <summary>
        /// The second include path goes through VinculoUsuarios to reach each link's UsuarioGis, so
        /// both levels come back loaded.
        /// </summary>
        public IEnumerable<UsuarioAutenticador> CarregarUsuarioAutenticador(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<UsuarioAutenticador>(queryOptions,
                                            ua => ua.VinculoUsuarios,
                                            u => u.VinculoUsuarios.Select(a => a.UsuarioGis));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<Usuario> CarregarUsuariosPorEmpresa(ODataQueryOptions filtro)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<Usuario>(filtro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }

        }

        /// <summary>
        /// Same query as CarregarAplicativosPorAutenticador; only the filter inside queryOptions
        /// decides whether the rows belong to a folder, and each row carries its
        /// AplicativoDalnolia.
        /// </summary>
        public IEnumerable<UsuarioAplicativos> CarregarAplicativosPorPasta(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<UsuarioAplicativos>(queryOptions, r => r.AplicativoDalnolia);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<UsuarioAplicativos> CarregarAplicativosPorAutenticador(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<UsuarioAplicativos>(queryOptions, r => r.AplicativoDalnolia);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Identical in body to CarregarPastaPorCodigo; the OData filter alone selects child
        /// folders or a single folder.
        /// </summary>
        public IEnumerable<PastaAutenticador> CarregarPastasFilhas(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<PastaAutenticador>(queryOptions);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }

        }

        /// <summary>
        /// Even a lookup by code returns a sequence, so callers take the first element themselves.
        /// </summary>
        public IEnumerable<PastaAutenticador> CarregarPastaPorCodigo(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<PastaAutenticador>(queryOptions);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }


        }

        /// <summary>
        /// Merges the applications linked to the user with those allowed for every user, with no
        /// code repeated: load the user's links, take their CodigoAplicativo values, load those
        /// applications, then load the all-users set. For example, links to 3 and 5 and an
        /// all-users set of 5 and 8 give 3, 5, 8, with 5 taken from the linked list. This method
        /// has no try/catch, so exceptions reach the caller.
        /// </summary>
        public IEnumerable<AplicativoDalnolia> CarregarAplicativosDalnolia(int codigoUsuario)
        {
            IEspecificacao<UsuarioAplicativos> spec = AutenticadorEspecificacao.CarregarUsuarioAplicativosPorUsuario(codigoUsuario);

            IEnumerable<UsuarioAplicativos> usuarioAplicativos = _servicoContextoComumBD.CarregarPorEspecificacoes<UsuarioAplicativos>(spec);
            IEspecificacao<AplicativoDalnolia> specDalnolia = null;

            List<AplicativoDalnolia> lstAplicativosUsuario = new List<AplicativoDalnolia>();

            // When the link query gives null, an empty code list is passed so the specification is
            // still built.
            if (usuarioAplicativos != null)
                specDalnolia = AutenticadorEspecificacao.CarregarAplicativosPorCodigo(usuarioAplicativos.Select(u => u.CodigoAplicativo));
            else
                specDalnolia = AutenticadorEspecificacao.CarregarAplicativosPorCodigo(new List<Int32>());

            IEnumerable<AplicativoDalnolia> aplicativosvinculadosUsuario = _servicoContextoComumBD.CarregarPorEspecificacoes<AplicativoDalnolia>(specDalnolia);

            // Códigos dos aplicativos que estão vinculados para todos
            IEnumerable<AplicativoDalnolia> aplicativosTodosUsuarios = _servicoContextoComumBD.CarregarPorEspecificacoes<AplicativoDalnolia>(AutenticadorEspecificacao.CarregarAplicativosPermitidosTodosUsuarios());            

            // When the linked list is null, the else branch returns the all-users applications
            // alone; when both are null, the result is an empty list.
            if (aplicativosvinculadosUsuario != null)
            {
                lstAplicativosUsuario = aplicativosvinculadosUsuario.ToList();

                if (aplicativosTodosUsuarios != null)
                {
                    IEnumerable<int> codigosAplicativosUsuario = aplicativosvinculadosUsuario.Select(r => r.Codigo);

                    // Filters out every all-users application whose Codigo is already among the
                    // linked ones, which keeps each code in the result once.
                    IEnumerable<AplicativoDalnolia> aplicativosTodosNaoVinculados =   aplicativosTodosUsuarios.Where(r => !codigosAplicativosUsuario.Contains(r.Codigo));

                    if(aplicativosTodosNaoVinculados != null)
                        lstAplicativosUsuario.AddRange(aplicativosTodosNaoVinculados);
                }
            }
            else if(aplicativosTodosUsuarios != null)
                lstAplicativosUsuario.AddRange(aplicativosTodosUsuarios);
                        
            return lstAplicativosUsuario;
        }

        /// <summary>
        /// Loads the user's applications with their folder and application, and the user's folders
        /// with their parent; returns null when no user matches or when the query fails.
        /// </summary>
        public UsuarioAutenticador CarregarUsuarioPorCodigo(int codigoUsuario)
        {
            try
            {
                IEspecificacao<UsuarioAutenticador> spec = AutenticadorEspecificacao.CarregarUsuarioPorCodigo(codigoUsuario);

                return _servicoContextoComumBD.CarregarPorEspecificacoes<UsuarioAutenticador>(spec,
                                                                           u => u.UsuarioAplicativos.Select(ua => ua.PastaAutenticador),
                                                                           u => u.PastasAutenticador.Select(pa => pa.PastaPai),
                                                                           u => u.UsuarioAplicativos.Select(ap => ap.AplicativoDalnolia)).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }

        }

        /// <summary>
        /// Builds one AcessosUsuarioOV from three queries on the same code: the folder itself, its
        /// child folders with PastaPai loaded, and the application links in that folder with their
        /// application.
        /// </summary>
        public AcessosUsuarioOV CarregarAplicativosUsuarioPorPasta(int codigoPasta)
        {
            try
            {
                IEspecificacao<PastaAutenticador> specPastasFilhas = AutenticadorEspecificacao.CarregarPastasFilhas(codigoPasta);
                PastaAutenticador pasta = _servicoContextoComumBD.CarregarPorCodigo<PastaAutenticador>(codigoPasta);
                // ToList runs the query inside the try, so a database error here reaches the catch
                // and yields null.
                List<PastaAutenticador> lstPastas = _servicoContextoComumBD.CarregarPorEspecificacoes<PastaAutenticador>(specPastasFilhas, a => a.PastaPai).ToList();

                IEspecificacao<UsuarioAplicativos> specAplicativos = AutenticadorEspecificacao.CarregarAplicativosPorCodigoPasta(codigoPasta);
                List<UsuarioAplicativos> lstAplicativos = _servicoContextoComumBD.CarregarPorEspecificacoes<UsuarioAplicativos>(specAplicativos,
                                                                                                                   ap => ap.AplicativoDalnolia).ToList();
                return new AcessosUsuarioOV()
                {
                    Pastas = lstPastas,
                    Aplicativos = lstAplicativos,
                    Pasta = pasta
                };

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the first link that matches the user and application, or null when there is none
        /// or the query fails.
        /// </summary>
        public VinculoUsuarioAplicativo CarregarGuidPorAplicativo(int codigoUsuario, int codigoAplicativo)
        {
            try
            {
                IEspecificacao<VinculoUsuarioAplicativo> spec = AutenticadorEspecificacao.CarregarGuidPorAplicativo(codigoUsuario, codigoAplicativo);
                List<VinculoUsuarioAplicativo> lstVinculo = _servicoContextoComumBD.CarregarPorEspecificacoes<VinculoUsuarioAplicativo>(spec).ToList();
                return lstVinculo.Count() > 0 ? lstVinculo.FirstOrDefault() : null;

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Disposes the cache first, then the shared query service. Both calls share one try, so an
        /// exception from the first skips the second and is only logged.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _ServicoComumCache.Dispose();
                _servicoContextoComumBD.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same body as CarregarUsuarioPorGuid; whether the match is by login or by guid depends
        /// only on the OData filter.
        /// </summary>
        public IEnumerable<UsuarioAutenticador> CarregaUsuarioPorLogin(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<UsuarioAutenticador>(queryOptions);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<UsuarioAutenticador> CarregarUsuarioPorGuid(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<UsuarioAutenticador>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// Loads the user's links with the authenticator user, the GIS user, its URLs and its
        /// company. For each link it then runs two dashboard queries: the mapping by
        /// CodigoUsuarioGis, and, if a mapping exists, the dashboard user by
        /// CodigoUsuarioDashboard. Its Usuario is copied into UsuarioDashboard. For example, three
        /// links cost up to six extra queries. Links with no mapping keep UsuarioDashboard
        /// unchanged.
        /// </summary>
        public IEnumerable<VinculoUsuarios> CarregarVinculoUsuario(int codigoUsuarioAutenticador)
        {
            IEspecificacao<VinculoUsuarios> spec = AutenticadorEspecificacao.CarregarVinculoUsuario(codigoUsuarioAutenticador);

            try
            {                
                // ToList materializes the links, so the objects changed in the loop are the same
                // ones returned.
                var vinculosUsuarios = _servicoContextoComumBD.CarregarPorEspecificacoes<VinculoUsuarios>(spec,
                    x => x.UsuarioAutenticador,
                    x => x.UsuarioGis,
                    y => y.UsuarioGis.UsuariosUrl,
                    z => z.UsuarioGis.Empresa).ToList();

                if (vinculosUsuarios != null && vinculosUsuarios.Any())
                {
                    foreach(var item in vinculosUsuarios)
                    {
                        // The WHERE clause is appended to the SELECT text held in
                        // RepositoryDapperSQLUtils, with the GIS user code written into the
                        // string.
                        var vinculoDashboard = _repositoryDapperMysql.GetOne<VinculacaoUsuarioDashboardGis>($"{RepositoryDapperSQLUtils.SELECT_VINCULACAO_USUARIOS_GIS} WHERE CODIGO_USUARIO_GISEYES = {item.CodigoUsuarioGis}");
                        if (vinculoDashboard != null)
                        {
                            var usuarioDashboard = _repositoryDapperMysql.GetOne<UsuarioDashboard>($"{RepositoryDapperSQLUtils.SELECT_USUARIOS_DASHBOARD} WHERE UsuarioID = {vinculoDashboard.CodigoUsuarioDashboard}");
                            // A mapping that points to no dashboard user sets UsuarioDashboard to
                            // null through the null-conditional access.
                            item.UsuarioDashboard = usuarioDashboard?.Usuario;
                        }
                    }
                }

                return vinculosUsuarios;

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// A codigoEmpresa above zero narrows the links to that company; zero or a negative value
        /// uses the specification for the user alone. Unlike CarregarVinculoUsuario, it loads no
        /// company and adds no dashboard data.
        /// </summary>
        public IEnumerable<VinculoUsuarios> CarregarVinculoUsuarioPorCodigos(int codigoUsuarioAutenticador, int codigoEmpresa)
        {
            IEspecificacao<VinculoUsuarios> spec = null;

            if (codigoEmpresa > 0)
                spec = AutenticadorEspecificacao.CarregarVinculoUsuario(codigoUsuarioAutenticador, codigoEmpresa);
            else
                spec = AutenticadorEspecificacao.CarregarVinculoUsuario(codigoUsuarioAutenticador);

            try
            {
                return _servicoContextoComumBD.CarregarPorEspecificacoes<VinculoUsuarios>(spec,
                    x => x.UsuarioAutenticador,
                    x => x.UsuarioGis,
                    y => y.UsuarioGis.UsuariosUrl);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads each link's GIS user together with that user's company and URLs.
        /// </summary>
        public IEnumerable<VinculoUsuarios> CarregarVinculosUsuarios(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<VinculoUsuarios>(queryOptions, u => u.UsuarioGis, u => u.UsuarioGis.Empresa, y => y.UsuarioGis.UsuariosUrl);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }

        }

        /// <summary>
        /// Loads UsuariosUrl and TipoUsuario with each user.
        /// </summary>
        public IEnumerable<Usuario> CarregarUsuarios(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<Usuario>(queryOptions,t=> t.UsuariosUrl, t=> t.TipoUsuario);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<Empresa> CarregarEmpresas(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<Empresa>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads the owning Usuario with each URL row.
        /// </summary>
        public IEnumerable<UsuarioUrl> CarregarUsuarioUrlPorGuid(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<UsuarioUrl>(queryOptions, t => t.Usuario);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Delegates to the cache, which reads from the database object on a miss; returns null on
        /// failure.
        /// </summary>
        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            try
            {
                return _ServicoComumCache.CarregarVeiculosPorUsuario(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Unlike its cache siblings, it returns an empty list on failure rather than null.
        /// </summary>
        public IEnumerable<UsuarioGrupoControle> CarregarGruposControleUsuario(int codigoUsuario)
        {
            try
            {
                return _ServicoComumCache.CarregarGruposControleUsuario(codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<UsuarioGrupoControle>();
            }
        }

        /// <summary>
        /// Reads the profiles for a user type through the cache; failure yields null.
        /// </summary>
        public List<Perfil> CarregarPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            try
            {
                return _ServicoComumCache.CarregarPermissoesPorTipoUsuario(codigoTipoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }



        /// <summary>
        /// Both codes are forwarded unchanged to the cache lookup; failure yields null.
        /// </summary>
        public IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            try
            {
                return _ServicoComumCache.CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// No related entities are loaded; the OData options alone shape the result.
        /// </summary>
        public IEnumerable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<FiltroUsuarioVeiculo>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<FiltroUsuario> CarregarFiltrosUsuarios(ODataQueryOptions queryOptions)
        {
            try
            {
                return _servicoContextoComumBD.CarregarPorODataQuery<FiltroUsuario>(queryOptions);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// ToList runs the query inside the try, so failures are caught here; the specification
        /// decides which events are ready for summarizing.
        /// </summary>
        public IEnumerable<EventoLogin> BuscarEventosLoginParaSumarizacao()
        {
            try
            {
                IEspecificacao<EventoLogin> spec = AutenticadorEspecificacao.BuscarEventosLoginParaSumarizacao();

                return _servicoContextoComumBD.CarregarPorEspecificacoes<EventoLogin>(spec).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as BuscarEventosLoginParaSumarizacao, over the summarized events that the
        /// specification selects for counting.
        /// </summary>
        public IEnumerable<EventoLoginSumarizado> BuscarEventosLoginSumParaContabilizacao()
        {
            try
            {
                IEspecificacao<EventoLoginSumarizado> spec = AutenticadorEspecificacao.BuscarEventosLoginSumParaContabilizacao();
                return _servicoContextoComumBD.CarregarPorEspecificacoes<EventoLoginSumarizado>(spec).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Materializes the dashboard users from the database object, bypassing the cache; failure
        /// yields an empty list.
        /// </summary>
        public IEnumerable<UsuarioDashboard> CarregarUsuariosDashboard()
        {
            try
            {
                return _ServicoComumBD.CarregarUsuariosDashboard().ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<UsuarioDashboard>();
            }
        }

        /// <summary>
        /// Has three outcomes: user not found, user with no email, or the result of
        /// GerarNovaSenhaUsuario. Only an unexpected exception returns null instead of a
        /// RespostaComando.
        /// </summary>
        public RespostaComando ProcessoEsqueceuSenha(string userName)
        {
            try
            {
               var resultado = new RespostaComando();
               var usuario = _ServicoComumBD.VerificarUsuarioPossuiEmail(userName);

                // The inner if/else is complete, so the later else binds to this outer null check.
                if (usuario != null)
                    if (string.IsNullOrEmpty(usuario.Email)) {
                        resultado.Sucesso = false;
                        resultado.MensagemErro = "Usuário não possui email cadastrado, favor entre em contato com o administrador";
                    }
                    else resultado = GerarNovaSenhaUsuario(usuario);  
                else {
                    resultado.Sucesso = false;
                    resultado.MensagemErro = "Usuário não encontrado!";
                }

                return resultado;

            }

            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Generates a 9-character random string and stores the Ferramentas.md5 value of it through
        /// the database object. Only when that store reports true does it email the plain string.
        /// The stored password changes before sending, so a failed send leaves the new value in
        /// place, and the message points the user to the administrator.
        /// </summary>
        private RespostaComando GerarNovaSenhaUsuario(UsuarioAutenticador usuario)
        {
            string passwordGerado = Ferramentas.RandomString(9);
            string passwordCriptografado = Ferramentas.md5(passwordGerado);

            var result = _ServicoComumBD.GerarNovaSenhaUsuario(usuario.Codigo, passwordCriptografado);
            if (result)
            {
                if (EnviarEmailRecuperacaoSenha(usuario.Email, passwordGerado))
                    return new RespostaComando { Sucesso = true, MensagemSucesso = "Um email com as instruções para recuperação de senha foi enviado para seu email" };
                else return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao enviar email com a nova senha, favor entrar em contato com o administrador" };
            }
            else return new RespostaComando { Sucesso = false, MensagemErro = "Não foi possivel gerar uma nova senha para este usuário, favor entrar em contato com o administrador" };
        }

        /// <summary>
        /// Reads host, login, password, domain and port from appSettings and sends from the login
        /// address. Any failure, such as a bad address or a send error, is logged and reported as
        /// false.
        /// </summary>
        private bool EnviarEmailRecuperacaoSenha(string email, string senha)
        {
            try
            {
                string smtp = ConfigurationManager.AppSettings["EmailSmtp"],
                       login = ConfigurationManager.AppSettings["EmailLogin"],
                       senhaEmail = ConfigurationManager.AppSettings["EmailSenha"],
                       dominio = ConfigurationManager.AppSettings["EmailDominio"];

                // Convert.ToInt32 turns a missing EmailPort key, read as null, into 0 rather than
                // throwing.
                int porta = Convert.ToInt32(ConfigurationManager.AppSettings["EmailPort"]);

                MailMessage mailMessage = new MailMessage
                {
                    From = new MailAddress(login, "Dalnolia"),
                    Subject = "DALNOLIA - Rastreamento Web - Recuperação de Senha",
                    Body = $"Sua senha foi alterada para {senha}, favor alterar a mesma para sua maior comodidade."
                };

                mailMessage.To.Add(new MailAddress(email));


                // ServicePointManager is process-wide, so this protocol setting also applies to
                // every later connection the process opens.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11
                  | SecurityProtocolType.Tls12;

                // The using block disposes the client after Send, whether or not the send
                // succeeds.
                using (SmtpClient clienteSmtp = new SmtpClient())
                {
                    clienteSmtp.Host = smtp;
                    clienteSmtp.Port = porta;
                    clienteSmtp.EnableSsl = true;
                    clienteSmtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    clienteSmtp.UseDefaultCredentials = false;

                    // Timeout is in milliseconds, so 100000 allows 100 seconds for the send.
                    clienteSmtp.Timeout = 100000;
                    // The credential carries the configured domain along with the login and
                    // password.
                    clienteSmtp.Credentials = new NetworkCredential(login, senhaEmail, dominio);

                    clienteSmtp.Send(mailMessage);
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }
    }
}
