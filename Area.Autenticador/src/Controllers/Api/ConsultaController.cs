/*
 * Exposes read-only Web API GET actions for the authenticator area, each a thin pass-through to
 * the single injected IAutenticadorConsultaServicoDados. Actions that take ODataQueryOptions hand
 * them to the service and wrap its result with AsQueryable, so that [EnableQuery] can apply the
 * request's OData options to what is returned. The other actions pass query-string values straight
 * to the service. Six actions cast the same service to IAutenticadorConsultaServicoDadosBDCache to
 * reach methods the injected interface lacks, so the registered implementation has to implement
 * both interfaces. Nothing in the controller holds state beyond the service reference.
 */
namespace Area.Autenticador.Controllers.Api
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;
    using System.Web.Http.OData;
    using System.Web.Http.OData.Query;

    using Contexto.Comum.Entidades;
    using Dominio.Autenticador.Contratos.Dados;
    using Dominio.Autenticador.ObjetoValor;

    #endregion

    public class ConsultaController : ApiController
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards; every action delegates to this
        /// instance.
        /// </summary>
        private readonly IAutenticadorConsultaServicoDados _servico;

        public ConsultaController(IAutenticadorConsultaServicoDados servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// The OData options go to the service, and [EnableQuery] then applies the request's query
        /// options to the IQueryable this action returns.
        /// </summary>
        [ActionName("CarregarAplicativosDalnolia")]
        [HttpGet, EnableQuery]
        public IQueryable<AplicativoDalnolia> CarregarAplicativosDalnolia(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarAplicativosDalnolia(queryOptions);
            return consulta.AsQueryable();
        }
       
        /// <summary>
        /// Same service method as above, called through its overload that takes a user code;
        /// without EnableQuery, OData options in the URL are not applied here.
        /// </summary>
        [ActionName("CarregarUsuarioAplicativos")]
        [HttpGet]
        public IEnumerable<AplicativoDalnolia> CarregarUsuarioAplicativos(int codigoUsuario)
        {
            return _servico.CarregarAplicativosDalnolia(codigoUsuario);
        }

        [ActionName("CarregarUsuarios")]
        [HttpGet, EnableQuery]
        public IQueryable<Usuario> CarregarUsuarios(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarUsuarios(queryOptions);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarUsuariosAtivos")]
        [HttpGet, EnableQuery]
        public IQueryable<UsuarioAutenticador> CarregarUsuariosAtivos(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarUsuariosAtivos(queryOptions);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarUsuarioPorCodigo")]
        [HttpGet]
        public UsuarioAutenticador CarregarUsuarioPorCodigo(int codigoUsuario)
        {
            return _servico.CarregarUsuarioPorCodigo(codigoUsuario);
        }

        [ActionName("CarregarEmpresas")]
        [HttpGet, EnableQuery]
        public IQueryable<Empresa> CarregarEmpresas(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarEmpresas(queryOptions);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarUsuarioAutenticador")]
        [HttpGet, EnableQuery]
        public IQueryable<UsuarioAutenticador> CarregarUsuarioAutenticador(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarUsuarioAutenticador(queryOptions);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarAplicativosPorPasta")]
        [HttpGet, EnableQuery]
        public IQueryable<UsuarioAplicativos> CarregarAplicativosPorPasta(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarAplicativosPorPasta(queryOptions);
            return consulta.AsQueryable();
        }

        /// <summary>
        /// Like the other OData actions, but the result is wrapped with ?. below.
        /// </summary>
        [ActionName("CarregarPastasFilhas")]
        [HttpGet, EnableQuery]
        public IQueryable<PastaAutenticador> CarregarPastasFilhas(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarPastasFilhas(queryOptions);
            // When the service returns null, ?. makes the action return null; the actions that
            // call AsQueryable without ?. would throw ArgumentNullException on a null result.
            return consulta?.AsQueryable();
        }

        [ActionName("CarregarAplicativosPorAutenticador")]
        [HttpGet, EnableQuery]
        public IQueryable<UsuarioAplicativos> CarregarAplicativosPorAutenticador(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarAplicativosPorAutenticador(queryOptions);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarPastaPorCodigo")]
        [HttpGet, EnableQuery]
        public IQueryable<PastaAutenticador> CarregarPastaPorCodigo(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarPastaPorCodigo(queryOptions);
            // Same null handling as CarregarPastasFilhas.
            return consulta?.AsQueryable();
        }

        [ActionName("CarregaUsuarioPorLogin")]
        [HttpGet, EnableQuery]
        public IQueryable<UsuarioAutenticador> CarregaUsuarioPorLogin(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregaUsuarioPorLogin(queryOptions);
            return consulta?.AsQueryable();
        }

        /// <summary>
        /// The action named CarregarUsuarioPorGuid returns UsuarioUrl entries from
        /// CarregarUsuarioUrlPorGuid; the UsuarioAutenticador lookup by guid is
        /// CarregarUsuarioAutenticadorPorGuid further down.
        /// </summary>
        [ActionName("CarregarUsuarioPorGuid")]
        [HttpGet, EnableQuery]
        public IQueryable<UsuarioUrl> CarregarUsuarioPorGuid(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarUsuarioUrlPorGuid(queryOptions);
            return consulta.AsQueryable();
        }

        /// <summary>
        /// Returns the whole user–application link entity for the pair of codes, not a bare value.
        /// </summary>
        [ActionName("CarregarGuidPorAplicativo")]
        [HttpGet]
        public VinculoUsuarioAplicativo CarregarGuidPorAplicativo(int codigoUsuario, int codigoAplicativo)
        {
            return _servico.CarregarGuidPorAplicativo(codigoUsuario, codigoAplicativo);
        }

        /// <summary>
        /// Exposed as CarregarUsuarioAutenticadorPorGuid but calls the service's
        /// CarregarUsuarioPorGuid, so the action and service names differ.
        /// </summary>
        [ActionName("CarregarUsuarioAutenticadorPorGuid")]
        [HttpGet, EnableQuery]
        public IQueryable<UsuarioAutenticador> CarregarUsuarioAutenticadorPorGuid(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarUsuarioPorGuid(queryOptions);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarAplicativosUsuarioPorPasta")]
        [HttpGet]
        public AcessosUsuarioOV CarregarAplicativosUsuarioPorPasta(int codigoPasta)
        {
            return _servico.CarregarAplicativosUsuarioPorPasta(codigoPasta);
        }

        /// <summary>
        /// There is no ODataQueryOptions parameter: the service filters by the two codes, and
        /// [EnableQuery] then applies any OData options in the URL to that result.
        /// </summary>
        [ActionName("CarregarVinculoUsuarioPorCodigos")]
        [HttpGet, EnableQuery]
        public IQueryable<VinculoUsuarios> CarregarVinculoUsuarioPorCodigos(int codigoUsuarioAutenticador, int codigoEmpresa)
        {
            var consulta = _servico.CarregarVinculoUsuarioPorCodigos(codigoUsuarioAutenticador, codigoEmpresa);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarVinculoUsuario")]
        [HttpGet, EnableQuery]
        public IQueryable<VinculoUsuarios> CarregarVinculoUsuario(int codigoUsuarioAutenticador)
        {
            var consulta = _servico.CarregarVinculoUsuario(codigoUsuarioAutenticador);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarVinculosUsuarios")]
        [HttpGet, EnableQuery]
        public IQueryable<VinculoUsuarios> CarregarVinculosUsuarios(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarVinculosUsuarios(queryOptions);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarVeiculosPorUsuario")]
        [HttpGet]
        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario)
        {
            // The cast throws InvalidCastException at request time if the injected service does
            // not also implement IAutenticadorConsultaServicoDadosBDCache; the grupos, linhas,
            // permissões and both login-event actions below rely on the same cast.
            return ((IAutenticadorConsultaServicoDadosBDCache)_servico).CarregarVeiculosPorUsuario(codigoUsuario);
        }

        [ActionName("CarregarGruposControleUsuario")]
        [HttpGet]
        public IEnumerable<UsuarioGrupoControle> CarregarGruposControleUsuario(int codigoUsuario)
        {
            return ((IAutenticadorConsultaServicoDadosBDCache)_servico).CarregarGruposControleUsuario(codigoUsuario);
        }

        [ActionName("CarregarFiltrosUsuarios")]
        [HttpGet, EnableQuery]
        public IQueryable<FiltroUsuario> CarregarFiltrosUsuarios(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarFiltrosUsuarios(queryOptions);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarFiltrosUsuariosVeiculos")]
        [HttpGet, EnableQuery]
        public IQueryable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions)
        {
            var consulta = _servico.CarregarFiltrosUsuariosVeiculos(queryOptions);
            return consulta.AsQueryable();
        }

        [ActionName("CarregarLinhasPorUsuario")]
        [HttpGet]
        public IEnumerable<UsuarioLinhas> CarregarLinhasPorUsuario(int codigoUsuario, int codigoVinculacao) 
        { 
            // codigoVinculacao is passed along unchanged with the user code.
            return ((IAutenticadorConsultaServicoDadosBDCache)_servico).CarregarLinhasPorUsuario(codigoUsuario, codigoVinculacao);
        }

        [ActionName("CarregarPermissoesPorTipoUsuario")]
        [HttpGet]
        public List<Perfil> CarregarPermissoesPorTipoUsuario(int codigoTipoUsuario)
        {
            return ((IAutenticadorConsultaServicoDadosBDCache)_servico).CarregarPermissoesPorTipoUsuario(codigoTipoUsuario);
        }

        [HttpGet]
        [ActionName("BuscarEventosLoginParaSumarizacao")]
        public IEnumerable<EventoLogin> BuscarEventosLoginParaSumarizacao()
        {
            // Takes no input, so which events are returned is decided entirely by the service.
            return ((IAutenticadorConsultaServicoDadosBDCache)_servico).BuscarEventosLoginParaSumarizacao();
        }

        [HttpGet]
        [ActionName("BuscarEventosLoginSumParaContabilizacao")]
        public IEnumerable<EventoLoginSumarizado> BuscarEventosLoginSumParaContabilizacao()
        {
            return ((IAutenticadorConsultaServicoDadosBDCache)_servico).BuscarEventosLoginSumParaContabilizacao();
        }

        [HttpGet]
        [ActionName("CarregarUsuariosDashboard")]
        public IEnumerable<UsuarioDashboard> CarregarUsuariosDashboard()
        {
            return _servico.CarregarUsuariosDashboard();
        }

        [HttpGet]
        [ActionName("ProcessoEsqueceuSenha")]
        public InfraEstrutura.RespostaComando ProcessoEsqueceuSenha(string userName)
        {
            // userName is passed unchanged, and the service's RespostaComando is returned as it
            // comes.
            return _servico.ProcessoEsqueceuSenha(userName);
        }
    }
}
