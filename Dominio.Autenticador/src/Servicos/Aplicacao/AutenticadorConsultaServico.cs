/*
 * Reads authenticator data (applications, users, folders, companies, user links, filters, login
 * events) from a remote data API through the injected generic client. Most methods follow one of
 * two patterns. Either they build a LINQ expression from an AutenticadorEspecificacao
 * specification via Satisfeita() and send it with GetQuery to a route, or they pass a string
 * dictionary of named parameters to GetObject or GetListaObjeto. Some user lookups chain further
 * calls to attach vehicles per operation and control groups to the user found, and
 * ValidaLoginUsuario combines two lookups. The client and a cache wrapper are the only shared
 * state, and Dispose releases both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Contexto.Comum.Entidades;
using Dominio.Autenticador;
using Dominio.Autenticador.Contratos.Aplicacao;
using Dominio.Autenticador.Especificacao;
using Dominio.Autenticador.Especificacao.Comandos;
using Dominio.Autenticador.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Servicos.Aplicacao
{
    /// <summary>
    /// Each method wraps one or a few remote routes and returns the client's result mostly as is.
    /// Whether a caller sees null or an empty sequence therefore depends on the client, except
    /// where a method substitutes its own default.
    /// </summary>
    [ActiveClassUnityAplicacao]
    public class AutenticadorConsultaServico : IAutenticadorConsultaServico, IDisposable
    {
        /// <summary>
        /// Serves every call except ConsultarEmpresasHostRemoto, which opens its own client.
        /// Although injected, it is disposed by this instance, so callers must not dispose it
        /// separately or use it after this service is disposed.
        /// </summary>
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Wraps the injected ICache. It is created per service instance and shares the service's
        /// lifetime through Dispose.
        /// </summary>
        private readonly AutenticadorConsultaServicoCache _servicoCache;

        public AutenticadorConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            // The cache wrapper is built here rather than injected, so each service instance gets
            // its own wrapper over the same ICache.
            _servicoCache = new AutenticadorConsultaServicoCache(cache);
        }

        public IEnumerable<AplicativoDalnolia> CarregarAplicativos()
        {
            // Four methods call this same applications route: CarregarAplicativos,
            // CarregarAplicativosPorEmpresa, CarregarAplicativosPorAplicativo and
            // ImportarAplicativosAutenticador. Only the specification differs between them, so a
            // change to the route affects all four.
            Expression<Func<AplicativoDalnolia, bool>> filtro = AutenticadorEspecificacao.CarregarAplicativos().Satisfeita();
            return _client.GetQuery<AplicativoDalnolia>("Autenticador/Consulta/CarregarAplicativosDalnolia", filtro);
        }

        public IEnumerable<AplicativoDalnolia> CarregarAplicativosPorUsuario(int codigoUsuario)
        {
            // Dictionary keys must match the parameter names the route expects. The integer is
            // sent as its string form, e.g. 42 becomes "42".
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoUsuario", codigoUsuario.ToString());

            return _client.GetListaObjeto<AplicativoDalnolia>("Autenticador/Consulta/CarregarUsuarioAplicativos", parametros);
        }

        public IEnumerable<AplicativoDalnolia> CarregarAplicativosPorEmpresa(int codigoEmpresa)
        {
            // Same route as CarregarAplicativos; only the company-based specification changes the
            // result.
            Expression<Func<AplicativoDalnolia, bool>> filtro = AutenticadorEspecificacao.CarregarAplicativosPorEmpresa(codigoEmpresa).Satisfeita();
            return _client.GetQuery<AplicativoDalnolia>("Autenticador/Consulta/CarregarAplicativosDalnolia", filtro);
        }

        public IEnumerable<AplicativoDalnolia> CarregarAplicativosPorAplicativo(int codigoAplicativo)
        {
            // Same route again, narrowed by the application code's specification.
            Expression<Func<AplicativoDalnolia, bool>> filtro = AutenticadorEspecificacao.CarregarAplicativosPorAplicativo(codigoAplicativo).Satisfeita();
            return _client.GetQuery<AplicativoDalnolia>("Autenticador/Consulta/CarregarAplicativosDalnolia", filtro);
        }

        public void Dispose()
        {
            // The client is disposed before the cache wrapper. Any method called after Dispose
            // will use a disposed client.
            _client.Dispose();
            _servicoCache.Dispose();
        }

        public IEnumerable<Usuario> CarregarUsuariosPorEmpresa(int codigoEmpresa)
        {
            // Uses the shared users route that the login lookups below also query, here narrowed
            // by company.
            Expression<Func<Usuario, bool>> filtro = AutenticadorEspecificacao.CarregarUsuariosPorEmpresa(codigoEmpresa).Satisfeita();
            return _client.GetQuery<Usuario>("Autenticador/Consulta/CarregarUsuarios", filtro);
        }

        public IEnumerable<UsuarioAutenticador> CarregarUsuariosAtivos()
        {
            Expression<Func<UsuarioAutenticador, bool>> filtro = AutenticadorEspecificacao.CarregarUsuariosAtivos().Satisfeita();
            IEnumerable<UsuarioAutenticador> retorno = _client.GetQuery<UsuarioAutenticador>("Autenticador/Consulta/CarregarUsuariosAtivos", filtro);
            // Turns a null result into an empty list so callers can enumerate it directly. Most
            // other list methods here pass null through instead.
            return retorno ?? new List<UsuarioAutenticador>();
        }

        public UsuarioAutenticador CarregarUsuario(int codigoUsuario)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoUsuario", codigoUsuario.ToString());

            // Expects the route to return a single object rather than a list, so no FirstOrDefault
            // step is needed.
            return _client.GetObject<UsuarioAutenticador>("Autenticador/Consulta/CarregarUsuarioPorCodigo", parametros);
        }

        public AplicativoDalnolia CarregarAplicativoPorCodigo(int codigo)
        {
            Expression<Func<AplicativoDalnolia, bool>> filtro = AutenticadorEspecificacao.CarregarAplicativoPorCodigo(codigo).Satisfeita();
            IEnumerable<AplicativoDalnolia> retorno = _client.GetQuery<AplicativoDalnolia>("Autenticador/Consulta/CarregarAplicativosDalnolia", filtro);
            // Takes the first matching application, or null when the sequence is empty.
            return retorno.FirstOrDefault();
        }

        public IEnumerable<Contexto.Comum.Entidades.Empresa> ConsultarEmpresasHostRemoto(string url)
        {
            // Builds a one-off client whose base address is the given url followed by
            // "/Bus/ServidorDados/api/". The url must therefore be the bare host part; a trailing
            // slash in it yields a double slash. The using block disposes this client when the
            // method returns.
            using (ClienteGenerico client = new ClienteGenerico($"{url}/Bus/ServidorDados/api/"))
            {
                Expression<Func<Contexto.Comum.Entidades.Empresa, bool>> filtro = AutenticadorEspecificacao.CarregarEmpresas().Satisfeita();
                // Uses the same company route and specification as CarregarEmpresas, but on the
                // remote host instead of the shared client.
                return client.GetQuery<Contexto.Comum.Entidades.Empresa>("Autenticador/Consulta/CarregarEmpresas", filtro);
            }
        }

        public Usuario CarregarUsuarioPorLoginESenha(string nomeUsuario, string senha, int codigoEmpresa, string isRestrict)
        {
            // The filter combines login, password, company and the isRestrict string; how
            // isRestrict is interpreted is up to the specification.
            Expression<Func<Usuario, bool>> filtro = AutenticadorEspecificacao.CarregarPorLoginESenha(nomeUsuario, senha, codigoEmpresa, isRestrict).Satisfeita();
            IEnumerable<Usuario> retorno = _client.GetQuery<Usuario>("Autenticador/Consulta/CarregarUsuarios", filtro);
            // A null result yields null. An empty result also yields null through FirstOrDefault
            // below.
            if (retorno == null) return null;
            else
            {
                var usuario = retorno.FirstOrDefault();
                if (usuario != null)
                {
                    // Two more round trips complete the user. The ?.ToList() keeps
                    // UsuarioGruposControles null when the groups call returns null, and otherwise
                    // materializes the sequence into a list.
                    usuario.VeiculosOperacoes = CarregarVeiculosPorOperacao(usuario.Codigo);
                    usuario.UsuarioGruposControles = CarregarGruposControleUsuario(usuario.Codigo)?.ToList();
                }
                return usuario;
            }
        }

        public UsuarioAutenticador CarregarUsuarioAutenticadorPorLoginESenha(string login, string senha)
        {
            Expression<Func<UsuarioAutenticador, bool>> filtro = AutenticadorEspecificacao.CarregarUsuarioPorLoginSenha(login, senha).Satisfeita();
            IEnumerable<UsuarioAutenticador> retorno = _client.GetQuery<UsuarioAutenticador>("Autenticador/Consulta/CarregarUsuarioAutenticador", filtro);
            // The null-conditional call returns null both when the client returns null and when no
            // user matches.
            return retorno?.FirstOrDefault();
        }

        public UsuarioPastasAplicativosOV CarregarAplicativosPorPasta(int codigoPasta, int codigoUsuario)
        {
            // Makes two independent requests: applications in the folder for this user, and the
            // folder's child folders. The child-folder filter uses only codigoPasta, not the user.
            Expression<Func<UsuarioAplicativos, bool>> aplicativoFiltro = AutenticadorEspecificacao.CarregarAplicativosPorPasta(codigoPasta, codigoUsuario).Satisfeita();
            IEnumerable<UsuarioAplicativos> aplicativosRetorno = _client.GetQuery<UsuarioAplicativos>("Autenticador/Consulta/CarregarAplicativosPorPasta", aplicativoFiltro);

            Expression<Func<PastaAutenticador, bool>> pastaFiltro = AutenticadorEspecificacao.CarregarPastasFilhas(codigoPasta).Satisfeita();
            IEnumerable<PastaAutenticador> pastasRetorno = _client.GetQuery<PastaAutenticador>("Autenticador/Consulta/CarregarPastasFilhas", pastaFiltro);

            // Both results go into the value object as returned, null or deferred, without checks
            // here.
            return new UsuarioPastasAplicativosOV(aplicativosRetorno, pastasRetorno);
        }

        public IEnumerable<AplicativoDalnolia> CarregarAplicativosPorAutenticador(int codigoAutenticador, int codigoUsuario)
        {
            Expression<Func<UsuarioAplicativos, bool>> aplicativoFiltro = AutenticadorEspecificacao.CarregarAplicativosPorAutenticador(codigoAutenticador, codigoUsuario).Satisfeita();
            IEnumerable<UsuarioAplicativos> aplicativosRetorno = _client.GetQuery<UsuarioAplicativos>("Autenticador/Consulta/CarregarAplicativosPorAutenticador", aplicativoFiltro);

            // Projects each user-application link to its application. The Select is deferred, and
            // null is returned when the client returns null.
            return aplicativosRetorno?.Select(x => x.AplicativoDalnolia);
        }

        public PastaAutenticador CarregarPastaPorCodigo(int codigoPasta)
        {
            Expression<Func<PastaAutenticador, bool>> filtro = AutenticadorEspecificacao.CarregarPastaPorCodigo(codigoPasta).Satisfeita();
            IEnumerable<PastaAutenticador> retorno = _client.GetQuery<PastaAutenticador>("Autenticador/Consulta/CarregarPastaPorCodigo", filtro);
            // Returns the first folder for the code, or null when the result is null or empty.
            return retorno?.FirstOrDefault();
        }

        public IEnumerable<AplicativoDalnolia> ImportarAplicativosAutenticador()
        {
            Expression<Func<AplicativoDalnolia, bool>> filtro = AutenticadorEspecificacao.ImportarAplicativosAutenticadorExterno().Satisfeita();
            // Same applications route as CarregarAplicativos, filtered by the external-import
            // specification.
            return _client.GetQuery<AplicativoDalnolia>("Autenticador/Consulta/CarregarAplicativosDalnolia", filtro);
        }

        public UsuarioAutenticador CarregaUsuarioPorLogin(string login)
        {
            Expression<Func<UsuarioAutenticador, bool>> filtro = AutenticadorEspecificacao.CarregarUsuarioPorLogin(login).Satisfeita();
            IEnumerable<UsuarioAutenticador> retorno = _client.GetQuery<UsuarioAutenticador>("Autenticador/Consulta/CarregaUsuarioPorLogin", filtro);
            // Its result decides the login check in ValidaLoginUsuario, where null means the login
            // is free.
            return retorno.FirstOrDefault();
        }

        public RespostaComando ValidaLoginUsuario(string login, int codigo)
        {
            // Both lookups always run, even for a new user with codigo 0.
            var usuarioEditNovoLogin = CarregarUsuario(codigo);
            var usuarioNovoLogin = CarregaUsuarioPorLogin(login);

            // Rejects when the login is taken and either the user is new (codigo 0), or the user
            // is being edited (codigo > 0) and their current login differs from the requested one
            // ignoring case. For example, editing user 5 whose login is "ANA" with login "ana"
            // passes, because the ToUpper values match. Editing user 5 with "bia" when a "bia"
            // user exists fails. A negative codigo never fails.
            if ((usuarioNovoLogin != null && codigo == 0) || (usuarioNovoLogin != null && codigo > 0 && usuarioEditNovoLogin.Login.ToUpper() != login.ToUpper()))
            {
                return new RespostaComando()
                {
                    MensagemErro = "Login de usuário existente",
                    Sucesso = false
                };
            }

            // Reached when no user has the login or the edit keeps the same login.
            return new RespostaComando()
            {
                Sucesso = true
            };
        }

        public UsuarioUrl CarregarUsuarioPorGuid(string guid)
        {
            Expression<Func<UsuarioUrl, bool>> filtro = AutenticadorEspecificacao.CarregarPorGuid(guid).Satisfeita();
            // Looks up the user-URL record by its guid; UsuarioUrl entries are also read by user
            // and company in CarregarUsuarioUrlPorUsuarioEmpresa.
            IEnumerable<UsuarioUrl> retorno = _client.GetQuery<UsuarioUrl>("Autenticador/Consulta/CarregarUsuarioPorGuid", filtro);
            if (retorno == null) return null;
            else
            {
                return retorno.FirstOrDefault();
            }
        }

        public VinculoUsuarioAplicativo ConsultaGuidPorAplicativo(int codigoUsuario, int codigoAplicativo)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoUsuario", codigoUsuario.ToString());
            // Both codes are sent, so the route resolves the link for one user-application pair.
            parametros.Add("codigoAplicativo", codigoAplicativo.ToString());

            return _client.GetObject<VinculoUsuarioAplicativo>("Autenticador/Consulta/CarregarGuidPorAplicativo", parametros);
        }

        public UsuarioAutenticador ConsultaUsuarioPorGuid(string guidUsuario)
        {
            Expression<Func<UsuarioAutenticador, bool>> filtro = AutenticadorEspecificacao.CarregarUsuarioPorGuid(guidUsuario).Satisfeita();
            // Searches UsuarioAutenticador records by guid, unlike CarregarUsuarioPorGuid, which
            // returns a UsuarioUrl.
            IEnumerable<UsuarioAutenticador> retorno = _client.GetQuery<UsuarioAutenticador>("Autenticador/Consulta/CarregarUsuarioAutenticadorPorGuid", filtro);
            return retorno.FirstOrDefault();
        }

        public AcessosUsuarioOV ConsultarAplicativosPorPasta(int codigoPasta)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoPasta", codigoPasta.ToString());

            // Returns the route's access object for the folder as one object, with no user
            // parameter.
            return _client.GetObject<AcessosUsuarioOV>("Autenticador/Consulta/CarregarAplicativosUsuarioPorPasta", parametros);
        }

        public IEnumerable<VinculoUsuarios> CarregarVinculoUsuario(int codigoUsuarioAutenticador, int codigoEmpresa)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoUsuarioAutenticador", codigoUsuarioAutenticador.ToString());
            parametros.Add("codigoEmpresa", codigoEmpresa.ToString());

            // Narrows the links to one company. Both branches below return retorno unchanged, so
            // null stays null.
            IEnumerable<VinculoUsuarios> retorno = _client.GetListaObjeto<VinculoUsuarios>("Autenticador/Consulta/CarregarVinculoUsuarioPorCodigos", parametros);
            if (retorno == null) return null;
            else
            {
                return retorno;
            }
        }

        public IEnumerable<VinculoUsuarios> CarregarVinculoUsuarioTodos(int codigoUsuarioAutenticador)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoUsuarioAutenticador", codigoUsuarioAutenticador.ToString());

            // Same as CarregarVinculoUsuario but without the company parameter, so links from
            // every company come back.
            IEnumerable<VinculoUsuarios> retorno = _client.GetListaObjeto<VinculoUsuarios>("Autenticador/Consulta/CarregarVinculoUsuario", parametros);
            if (retorno == null) return null;
            else
            {
                return retorno;
            }
        }

        public Usuario CarregarUsuarioGisEyesPorLoginESenha(int codigoEmpresa, string nomeUsuario, string senha)
        {
            // Passes a fixed true as the last specification argument, where
            // CarregarUsuarioPorLoginESenha passes its isRestrict string. Unlike that method, it
            // does not attach vehicles or control groups.
            Expression<Func<Usuario, bool>> filtro = AutenticadorEspecificacao.CarregarGisPorLoginESenha(nomeUsuario, senha, codigoEmpresa, true).Satisfeita();
            IEnumerable<Usuario> retorno = _client.GetQuery<Usuario>("Autenticador/Consulta/CarregarUsuarios", filtro);
            if (retorno == null) return null;
            else
            {
                return retorno.FirstOrDefault();
            }
        }

        public VinculoUsuarios CarregarVinculoUsuarioAtivo(int codigoUsuario)
        {
            Expression<Func<VinculoUsuarios, bool>> filtro = AutenticadorEspecificacao.CarregarVinculosPorCodigoUsuario(codigoUsuario).Satisfeita();
            // Returns the first link the route yields for the user, or null when there is none.
            IEnumerable<VinculoUsuarios> retorno = _client.GetQuery<VinculoUsuarios>("Autenticador/Consulta/CarregarVinculosUsuarios", filtro);
            if (retorno == null) return null;
            else
            {
                return retorno.FirstOrDefault();
            }
        }

        public Usuario CarregarUsuarioPorLoginEEmpresa(string username, int codigoEmpresa, string isRestrict)
        {
            // Same flow as CarregarUsuarioPorLoginESenha but matches on login and company only,
            // with no password in the filter.
            Expression<Func<Usuario, bool>> filtro = AutenticadorEspecificacao.CarregarPorLoginEEmpresa(username, codigoEmpresa, isRestrict).Satisfeita();
            IEnumerable<Usuario> retorno = _client.GetQuery<Usuario>("Autenticador/Consulta/CarregarUsuarios", filtro);
            if (retorno == null) return null;
            else
            {
                var usuario = retorno.FirstOrDefault();
                if (usuario != null)
                {
                    // Attaches the same vehicle and control-group data as the login-and-password
                    // lookup.
                    usuario.VeiculosOperacoes = CarregarVeiculosPorOperacao(usuario.Codigo);
                    usuario.UsuarioGruposControles = CarregarGruposControleUsuario(usuario.Codigo)?.ToList();
                }
                return usuario;
            }
        }

        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoUsuario", codigoUsuario.ToString());

            // The result maps each integer key to its list of vehicles and is read as one object
            // through GetObject.
            return _client.GetObject<Dictionary<int, List<Veiculo>>>("Autenticador/Consulta/CarregarVeiculosPorUsuario", parametros);
        }

        public IEnumerable<UsuarioGrupoControle> CarregarGruposControleUsuario(int codigoUsuario)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoUsuario", codigoUsuario.ToString());

            // Reads the groups as a single deserialized object, not through GetListaObjeto, so the
            // result may be null and callers use ?. on it.
            return _client.GetObject<IEnumerable<UsuarioGrupoControle>>("Autenticador/Consulta/CarregarGruposControleUsuario", parametros);
        }

        public string GerarGuidUsuario(int codigoUsuario, int codigoEmpresa)
        {
            // The only write in this service: it posts a command to a Comando route instead of
            // querying.
            GerarGuidUsuarioComando comando = new GerarGuidUsuarioComando(codigoUsuario, codigoEmpresa);
            var retorno = _client.PostObject<RespostaComando, GerarGuidUsuarioComando>("Autenticador/Comando/GerarGuidUsuario", comando);
            // On success, Objeto must hold a string or the cast throws. On failure the empty
            // string is returned instead of an error.
            return retorno.Sucesso ? (string)retorno.Objeto : string.Empty;
        }

        public UsuarioUrl CarregarUsuarioUrlPorUsuarioEmpresa(int codigoUsuario, int codigoEmpresa)
        {
            // Reuses the guid route with a user-and-company specification instead of a guid.
            Expression<Func<UsuarioUrl, bool>> filtro = AutenticadorEspecificacao.CarregarPorUsuario(codigoUsuario, codigoEmpresa).Satisfeita();
            IEnumerable<UsuarioUrl> retorno = _client.GetQuery<UsuarioUrl>("Autenticador/Consulta/CarregarUsuarioPorGuid", filtro);
            if (retorno == null) return null;
            else
            {
                return retorno.FirstOrDefault();
            }
        }

        public Usuario CarregarUsuarioPorCodigo(int codigo)
        {
            Expression<Func<Usuario, bool>> filtro = AutenticadorEspecificacao.CarregarPorUsuarioPorCodigo(codigo).Satisfeita();
            IEnumerable<Usuario> retorno = _client.GetQuery<Usuario>("Autenticador/Consulta/CarregarUsuarios", filtro);
            var usuario = retorno.FirstOrDefault();
            // Only when the route left VeiculosOperacoes null are vehicles and control groups
            // loaded. If vehicles arrive filled, the groups are not fetched either.
            if (usuario != null && usuario.VeiculosOperacoes == null)
            {
                usuario.VeiculosOperacoes = CarregarVeiculosPorOperacao(usuario.Codigo);
                usuario.UsuarioGruposControles = CarregarGruposControleUsuario(usuario.Codigo)?.ToList();
            }
            return usuario;
        }

        public FiltroUsuario CarregarFiltroUsuario(int codigoUsuario)
        {
            Expression<Func<FiltroUsuario, bool>> filtro = AutenticadorEspecificacao.CarregarFiltroUsuarioPorUsuario(codigoUsuario).Satisfeita();
            IEnumerable<FiltroUsuario> retorno = _client.GetQuery<FiltroUsuario>("Autenticador/Consulta/CarregarFiltrosUsuarios", filtro);
            // Takes the last filter rather than the first. A null result gives a new empty
            // FiltroUsuario, but an empty sequence gives null through LastOrDefault.
            if (retorno != null)
                return retorno.LastOrDefault();
            else
                return new FiltroUsuario();
        }

        public FiltroUsuarioVeiculo CarregarFiltroUsuarioVeiculo(int codigoUsuario)
        {
            Expression<Func<FiltroUsuarioVeiculo, bool>> filtro = AutenticadorEspecificacao.CarregarFiltroUsuarioVeiculoPorUsuario(codigoUsuario).Satisfeita();
            IEnumerable<FiltroUsuarioVeiculo> retorno = _client.GetQuery<FiltroUsuarioVeiculo>("Autenticador/Consulta/CarregarFiltrosUsuariosVeiculos", filtro);
            // Count() enumerates the result once before LastOrDefault enumerates it again. Null or
            // empty both yield null, unlike CarregarFiltroUsuario.
            if (retorno != null && retorno.Count() > 0)
                return retorno.LastOrDefault();
            else
                return null;
        }

        public IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoUsuario", codigoUsuario.ToString());
            parametros.Add("codigoVinculacao", codigoVinculacao.ToString());

            // Both the user and the link code are sent, so lines are scoped to one link of the
            // user.
            return _client.GetListaObjeto<UsuarioLinhas>("Autenticador/Consulta/CarregarLinhasPorUsuario", parametros);
        }

        public Contexto.Comum.Entidades.Empresa CarregarEmpresaPorCodigo(int codigo)
        {
            Expression<Func<Contexto.Comum.Entidades.Empresa, bool>> filtro = AutenticadorEspecificacao.CarregarEmpresaPorCodigo(codigo).Satisfeita();
            // Same company route as CarregarEmpresas, narrowed to one code; null or empty gives
            // null.
            IEnumerable<Contexto.Comum.Entidades.Empresa> retorno = _client.GetQuery<Contexto.Comum.Entidades.Empresa>("Autenticador/Consulta/CarregarEmpresas", filtro);
            if (retorno != null)
            {
                return retorno.FirstOrDefault();
            }
            else
            {
                return null;
            }
        }

        public IEnumerable<Perfil> CarregaPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("codigoTipoUsuario", codigoTipoUsuario.ToString());
            // The user type code is the only input; the result is the list of profiles the route
            // returns.
            return _client.GetListaObjeto<Perfil>("Autenticador/Consulta/CarregarPermissoesPorTipoUsuario", parametros);
        }

        public IEnumerable<Contexto.Comum.Entidades.Empresa> CarregarEmpresas()
        {
            Expression<Func<Contexto.Comum.Entidades.Empresa, bool>> filtro = AutenticadorEspecificacao.CarregarEmpresas().Satisfeita();
            // Both branches return retorno as is, so null passes through unchanged.
            IEnumerable<Contexto.Comum.Entidades.Empresa> retorno = _client.GetQuery<Contexto.Comum.Entidades.Empresa>("Autenticador/Consulta/CarregarEmpresas", filtro);
            if (retorno != null)
            {
                return retorno;
            }
            else
            {
                return null;
            }
        }

        public IEnumerable<EventoLogin> BuscarEventosLoginParaSumarizacao()
        {

            // These routes take no parameters, so an empty dictionary is passed rather than none.
            var parametros = new Dictionary<string, string>();

            return _client.GetListaObjeto<EventoLogin>("Autenticador/Consulta/BuscarEventosLoginParaSumarizacao", parametros);
        }

        public IEnumerable<EventoLoginSumarizado> BuscarEventosLoginSumParaContabilizacao()
        {
            var parametros = new Dictionary<string, string>();

            // Like the method above, it sends no parameters and returns whatever list the route
            // gives.
            return _client.GetListaObjeto<EventoLoginSumarizado>("Autenticador/Consulta/BuscarEventosLoginSumParaContabilizacao", parametros);
        }

        public IEnumerable<UsuarioDashboard> CarregarUsuariosDashboard()
        {

            var parametros = new Dictionary<string, string>();

            // Sends no parameters; the route alone decides which users come back.
            return _client.GetListaObjeto<UsuarioDashboard>("Autenticador/Consulta/CarregarUsuariosDashboard", parametros);
        }

        public RespostaComando ProcessoEsqueceuSenha(string userName)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();
            parametros.Add("userName", userName.ToString());

            // Sends the user name as a query parameter and returns the route's RespostaComando
            // unchanged, success flag and message included.
            return _client.GetObject<RespostaComando>("Autenticador/Consulta/ProcessoEsqueceuSenha", parametros);
        }
    }
}
