using Enterprise.Tests.ServidorDados;
using InfraEstrutura.Geral.Bootstrapper;
using InfraEstrutura.Ioc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.Http.Dispatcher;

namespace Enterprise.Tests.Jobs
{
    /// <summary>
    /// The data server's Web API in memory: its plugins' routes (RegistrarWebApi), its controller
    /// selector, its JSON settings and its container, as Application_Start joins them.
    /// </summary>
    internal static class ServidorDadosApi
    {
        /// <summary>
        /// Built once on first use and shared by every test. It uses the same container as
        /// ServidorDadosTeste, so both see the same services and caches.
        /// </summary>
        private static readonly Lazy<HttpClient> Cliente = new Lazy<HttpClient>(() =>
        {
            var container = ServidorDadosTeste.Container.Value;
            var config = new HttpConfiguration();
            BootstrapperGenerico.RegistrarWebApi(config);
            // Routes carry an area prefix (Operacao/…, SetoresShape/…), which the area-based
            // selector resolves to the right controller.
            config.Services.Replace(typeof(IHttpControllerSelector), new global::ServidorDados.App_Start.SeletorControllerPorArea(config));
            config.Formatters.JsonFormatter.SerializerSettings = new JsonSerializerSettings
            {
                PreserveReferencesHandling = PreserveReferencesHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                MaxDepth = 50000,
                ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = true }
            };
            config.DependencyResolver = new IocContainer(container);
            // Error details reach the response body, and Json() puts that body into the failure
            // message.
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always;
            return new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://localhost/api/") };
        });

        public static HttpResponseMessage Get(string caminho) => Cliente.Value.GetAsync(caminho).Result;

        public static HttpResponseMessage Post(string caminho, object corpo) =>
            Cliente.Value.PostAsync(caminho, new StringContent(JsonConvert.SerializeObject(corpo), Encoding.UTF8, "application/json")).Result;

        /// <summary>The answer's JSON; an answer that is not a success fails the test with its text.</summary>
        public static JToken Json(this HttpResponseMessage resposta)
        {
            var texto = resposta.Content.ReadAsStringAsync().Result;
            // The check runs after the body is read, so a failure message carries the server's
            // text.
            if (!resposta.IsSuccessStatusCode)
                throw new Xunit.Sdk.XunitException(resposta.RequestMessage.RequestUri + " → " + (int)resposta.StatusCode + ": " + texto);
            // An empty body yields a JSON null rather than a parse error.
            return string.IsNullOrEmpty(texto) ? JValue.CreateNull() : SemReferencias(JToken.Parse(texto));
        }

        /// <summary>The JSON without the "$id"/"$values" wrappers that the data server's reference handling adds.</summary>
        public static JToken SemReferencias(JToken json)
        {
            if (json is JObject objeto)
            {
                // Under reference handling, an array arrives as an object holding "$values". That
                // object is replaced by the array itself.
                if (objeto["$values"] is JArray valores)
                    return SemReferencias(valores);
                var limpo = new JObject();
                foreach (var p in objeto.Properties())
                    if (p.Name != "$id")
                        limpo.Add(p.Name, SemReferencias(p.Value));
                return limpo;
            }
            return json is JArray lista ? new JArray(lista.Select(SemReferencias)) : json;
        }
    }
}
