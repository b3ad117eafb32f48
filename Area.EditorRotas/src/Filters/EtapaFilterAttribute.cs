using System;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using Dominio.EditorRotas.Contratos.Aplicacao;
using InfraEstrutura.Acesso;

namespace Area.EditorRotas.Filters
{
    /// <summary>
    /// Guarda das telas das etapas do editor de rotas (controllers Etapa1 a Etapa4): exige o usuário logado e,
    /// quando a requisição traz a rota (codigoRota e rotaTemp), exige que a rota seja de um setor do usuário e
    /// que ela já tenha chegado à etapa pedida; pedida uma etapa adiante, abre a etapa em que a rota está.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class EtapaFilterAttribute : ActionFilterAttribute
    {
        private const string PrefixoController = "Etapa";

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var request = filterContext.HttpContext.Request;
            var usuario = Membership.GetUser() as UsuarioMembership;

            if (usuario == null)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new
                {
                    action = "Login",
                    controller = "Account",
                    area = "Autenticador",
                    returnUrl = request.Url.GetComponents(UriComponents.PathAndQuery, UriFormat.SafeUnescaped)
                }));
                return;
            }

            int codigoRota;
            bool rotaTemp;
            if (int.TryParse(request["codigoRota"], out codigoRota) && bool.TryParse(request["rotaTemp"], out rotaTemp))
            {
                var servico = (IEditorRotasConsultaServico)GlobalConfiguration.Configuration.DependencyResolver.GetService(typeof(IEditorRotasConsultaServico));
                var rota = servico.CarregarItemGridEditorRotas(usuario.CodigoUsuario, codigoRota, rotaTemp);

                if (rota == null)
                {
                    filterContext.Result = new HttpStatusCodeResult(403, "Rota fora dos setores do usuário.");
                    return;
                }

                int etapaPedida;
                var controller = filterContext.RouteData.Values["controller"].ToString();
                if (controller.StartsWith(PrefixoController) && int.TryParse(controller.Substring(PrefixoController.Length), out etapaPedida)
                    && rota.Etapa > 0 && etapaPedida > rota.Etapa)
                {
                    var valores = new RouteValueDictionary(filterContext.RouteData.Values);
                    foreach (string chave in request.QueryString.Keys)
                        valores[chave] = request.QueryString[chave];
                    valores["controller"] = PrefixoController + rota.Etapa;
                    valores["action"] = "Index";

                    filterContext.Result = new RedirectToRouteResult(valores);
                    return;
                }
            }

            base.OnActionExecuting(filterContext);
        }
    }
}
