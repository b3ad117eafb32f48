using System;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using InfraEstrutura.Acesso;

namespace Area.Autenticador.Filters
{
    /// <summary>
    /// Permite a ação só ao usuário logado cujo nível de acesso é um dos informados; aos demais
    /// responde 403.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class RestringirPorNivelAcessoAttribute : AuthorizeAttribute
    {
        private readonly int[] _niveisPermitidos;

        public RestringirPorNivelAcessoAttribute(params int[] niveisPermitidos)
        {
            // A null array becomes an empty list, so no user passes the check and every request
            // under this attribute gets 403.
            _niveisPermitidos = niveisPermitidos ?? new int[0];
        }

        public int[] NiveisPermitidos
        {
            get { return _niveisPermitidos; }
        }

        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            // Only a logged user of type UsuarioMembership can pass; no login or any other user
            // type fails.
            var usuario = Membership.GetUser() as UsuarioMembership;
            return usuario != null && _niveisPermitidos.Contains(usuario.NivelAcesso);
        }

        /// <summary>
        /// Answers 403 even to visitors who are not logged in, instead of the base class's 401.
        /// </summary>
        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            filterContext.Result = new HttpStatusCodeResult(HttpStatusCode.Forbidden, "Nível de acesso do usuário não permite esta operação.");
        }
    }
}
