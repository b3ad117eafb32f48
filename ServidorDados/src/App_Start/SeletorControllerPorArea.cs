using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;

namespace ServidorDados.App_Start
{
    /// <summary>
    /// Várias áreas têm controllers de mesmo nome (Consulta, Comando): a rota de cada área leva o
    /// token "area", e o controller escolhido é o do assembly ou namespace daquela área.
    /// </summary>
    public class SeletorControllerPorArea : DefaultHttpControllerSelector
    {
        private readonly Lazy<ILookup<string, HttpControllerDescriptor>> _controllers;

        public SeletorControllerPorArea(HttpConfiguration config) : base(config)
        {
            // Built once, on first use. The name drops the Controller suffix (ConsultaController
            // becomes Consulta), and lookups ignore case.
            _controllers = new Lazy<ILookup<string, HttpControllerDescriptor>>(() =>
                config.Services.GetHttpControllerTypeResolver()
                    .GetControllerTypes(config.Services.GetAssembliesResolver())
                    .Select(t => new HttpControllerDescriptor(config, t.Name.Substring(0, t.Name.Length - ControllerSuffix.Length), t))
                    .ToLookup(d => d.ControllerName, StringComparer.OrdinalIgnoreCase));
        }

        public override HttpControllerDescriptor SelectController(HttpRequestMessage request)
        {
            var rota = request.GetRouteData();
            object area;
            var nome = GetControllerName(request);
            if (nome != null && rota != null && rota.Route.DataTokens != null && rota.Route.DataTokens.TryGetValue("area", out area))
            {
                // A controller belongs to area X when its assembly is named Area.X or its
                // namespace starts with Area.X. plus a dot; the trailing dot keeps area Venda from
                // taking Area.Vendas controllers.
                var daArea = _controllers.Value[nome].FirstOrDefault(d =>
                    d.ControllerType.Assembly.GetName().Name == "Area." + area
                    || (d.ControllerType.Namespace ?? string.Empty).StartsWith("Area." + area + "."));
                if (daArea != null)
                    return daArea;
            }
            // Without an area token or a matching controller, the default selector decides.
            return base.SelectController(request);
        }
    }
}
