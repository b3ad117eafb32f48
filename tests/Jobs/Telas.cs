using Enterprise.Tests.ServidorDados;
using InfraEstrutura.Geral.Bootstrapper;
using InfraEstrutura.Geral.Bootstrapper.Enumerador;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using Unity;

namespace Enterprise.Tests.Jobs
{
    /// <summary>
    /// The screens' controllers as the data server's controller factory builds them (its container, with the
    /// areas' application containers), for a request signed in as the sign-in stand-in signs in (its SUPORTE user).
    /// </summary>
    internal static class Telas
    {
        private static readonly Lazy<IUnityContainer> Container = new Lazy<IUnityContainer>(() =>
        {
            var container = (UnityContainer)ServidorDadosTeste.Container.Value;
            BootstrapperGenerico.RegistrarConteiner(container, TipoConteinerUnity.ContainerAplicacao);
            Membership.ValidateUser("SUPORTE", "<password>");
            return container;
        });

        public static T Controller<T>(string caminho = "") where T : Controller
        {
            var container = Container.Value;
            var contexto = new HttpContext(new HttpRequest("", "http://localhost/" + caminho, ""), new HttpResponse(new StringWriter()))
            {
                User = new GenericPrincipal(new GenericIdentity("SUPORTE", "Forms"), new string[0])
            };
            HttpContext.Current = contexto;
            // as UnityControllerFactory.GetControllerInstance builds it, once MVC has found the type by its route
            var controller = (T)container.Resolve(typeof(T));
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(contexto), new RouteData(), controller);
            return controller;
        }

        /// <summary>A JSON action's answer (a JsonResult's data, or the JSON text the action returns).</summary>
        public static JToken Json(object resposta) =>
            resposta is JsonResult json ? JToken.FromObject(json.Data ?? JValue.CreateNull())
            : resposta is ContentResult conteudo ? JToken.Parse(conteudo.Content)
            : JToken.Parse((string)resposta);
    }
}
