// Stand-in for Microsoft.Owin.Host.SystemWeb (not served here): the HTTP module that serves the site's
// OWIN application under System.Web. The application is built once, at the first request, from the
// startup that the owin:appStartup setting names ("Tipo, Assembly" or "Tipo.Metodo, Assembly"), or else
// from the OwinStartup attribute of a loaded assembly. After authentication each request becomes an OWIN
// environment; a request that no mapped path takes reaches the end of the application and goes on
// through ASP.NET untouched.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Microsoft.Owin.Builder;
using Owin;

namespace Microsoft.Owin.Host.SystemWeb
{
    public class OwinHttpModule : IHttpModule
    {
        private const string ChaveNaoAtendido = "systemweb.NaoAtendido";

        private static readonly Lazy<Func<IDictionary<string, object>, Task>> aplicacaoOwin =
            new Lazy<Func<IDictionary<string, object>, Task>>(Montar);

        public void Init(HttpApplication context)
        {
            context.AddOnPostAuthenticateRequestAsync(Iniciar, Terminar);
        }

        public void Dispose()
        {
        }

        private static Func<IDictionary<string, object>, Task> Montar()
        {
            // O construtor é o do Microsoft.Owin, que referencia o Owin assinado; stubs/Owin o substitui.
            var construtor = (IAppBuilder)Activator.CreateInstance(typeof(AppBuilder));
            construtor.Properties["builder.DefaultApp"] = new Func<IDictionary<string, object>, Task>(ambiente =>
            {
                ambiente[ChaveNaoAtendido] = true;
                return Task.CompletedTask;
            });
            Inicializacao().Invoke(construtor);
            return (Func<IDictionary<string, object>, Task>)construtor.Build(typeof(Func<IDictionary<string, object>, Task>));
        }

        private static Action<IAppBuilder> Inicializacao()
        {
            // Unlike Katana, this stub reads the setting only as a type name, never as an
            // OwinStartup friendly name. It never reads owin:AutomaticAppStartup, and it does not
            // fall back to a class named Startup.
            string nome = ConfigurationManager.AppSettings["owin:appStartup"];
            if (nome == null)
            {
                var atributo = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(assembly => assembly.GetCustomAttributes<OwinStartupAttribute>()).FirstOrDefault();
                if (atributo == null)
                    throw new EntryPointNotFoundException("Nem a configuração owin:appStartup nem um atributo OwinStartup dizem a inicialização OWIN.");
                return Metodo(atributo.StartupType, string.IsNullOrEmpty(atributo.MethodName) ? "Configuration" : atributo.MethodName);
            }

            var partes = nome.Split(new[] { ',' }, 2);
            string assemblyTipo = partes.Length > 1 ? "," + partes[1] : "";
            Type tipo = Type.GetType(partes[0].Trim() + assemblyTipo);
            if (tipo != null)
                return Metodo(tipo, "Configuration");

            int ponto = partes[0].LastIndexOf('.');
            return Metodo(Type.GetType(partes[0].Substring(0, ponto).Trim() + assemblyTipo, true), partes[0].Substring(ponto + 1).Trim());
        }

        private static Action<IAppBuilder> Metodo(Type tipo, string nome)
        {
            MethodInfo metodo = tipo.GetMethod(nome, new[] { typeof(IAppBuilder) });
            if (metodo == null)
                throw new EntryPointNotFoundException(string.Format("{0} não tem o método {1}(IAppBuilder).", tipo.FullName, nome));
            object instancia = metodo.IsStatic ? null : Activator.CreateInstance(tipo);
            return construtor => metodo.Invoke(instancia, new object[] { construtor });
        }

        /// <summary>
        /// Roda a aplicação OWIN com o ambiente do pedido; se ela o atende, a resposta vai com seus cabeçalhos
        /// e o pedido termina aí. O cancelamento da chamada vem quando o cliente se desconecta.
        /// </summary>
        private static IAsyncResult Iniciar(object sender, EventArgs e, AsyncCallback retorno, object estado)
        {
            var aplicacaoHttp = (HttpApplication)sender;
            HttpContext contexto = aplicacaoHttp.Context;
            var cancelamento = new CancellationTokenSource();
            var corpo = new CorpoResposta(contexto.Response);
            IDictionary<string, object> ambiente = Ambiente(contexto, corpo, cancelamento.Token);
            corpo.Ambiente = ambiente;

            var verificador = new Timer(_ =>
            {
                if (!contexto.Response.IsClientConnected)
                    cancelamento.Cancel();
            }, null, 2000, 2000);
            var conclusao = new TaskCompletionSource<object>(estado);
            aplicacaoOwin.Value(ambiente).ContinueWith(tarefa =>
            {
                verificador.Dispose();
                try
                {
                    tarefa.GetAwaiter().GetResult();
                    if (!ambiente.ContainsKey(ChaveNaoAtendido))
                    {
                        corpo.EnviarCabecalhos();
                        aplicacaoHttp.CompleteRequest();
                    }
                    conclusao.SetResult(null);
                }
                catch (Exception erro)
                {
                    conclusao.SetException(erro);
                }
                retorno(conclusao.Task);
            }, TaskContinuationOptions.ExecuteSynchronously);
            return conclusao.Task;
        }

        private static void Terminar(IAsyncResult resultado)
        {
            ((Task)resultado).GetAwaiter().GetResult();
        }

        private static IDictionary<string, object> Ambiente(HttpContext contexto, CorpoResposta corpo, CancellationToken cancelado)
        {
            HttpRequest pedido = contexto.Request;
            var cabecalhos = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            foreach (string nome in pedido.Headers)
                cabecalhos[nome] = pedido.Headers.GetValues(nome);

            // This environment carries fewer keys than Katana's; server.RemoteIpAddress, for
            // example, is absent.
            return new Dictionary<string, object>(StringComparer.Ordinal)
            {
                { "owin.Version", "1.0" },
                { "owin.RequestMethod", pedido.HttpMethod },
                { "owin.RequestScheme", pedido.Url.Scheme },
                { "owin.RequestProtocol", pedido.ServerVariables["SERVER_PROTOCOL"] },
                { "owin.RequestPathBase", pedido.ApplicationPath.TrimEnd('/') },
                { "owin.RequestPath", pedido.AppRelativeCurrentExecutionFilePath.Substring(1) + pedido.PathInfo },
                { "owin.RequestQueryString", pedido.ServerVariables["QUERY_STRING"] ?? "" },
                { "owin.RequestHeaders", cabecalhos },
                { "owin.RequestBody", pedido.InputStream },
                { "owin.ResponseStatusCode", 200 },
                { "owin.ResponseHeaders", new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase) },
                { "owin.ResponseBody", corpo },
                { "owin.CallCancelled", cancelado },
                { "server.User", contexto.User },
                { "server.DisableResponseBuffering", new Action(corpo.DesligarBuffer) }
            };
        }
    }
}
