// Stand-in for the OWIN application builder (normally given by an OWIN host, none of which is
// served here): it keeps the middleware that Use adds and Build chains them into one function.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public class AppBuilder : IAppBuilder
    {
        private readonly List<Tuple<object, object[]>> _middlewares = new List<Tuple<object, object[]>>();

        public AppBuilder() : this(new Dictionary<string, object>())
        {
        }

        private AppBuilder(IDictionary<string, object> properties)
        {
            Properties = properties;
        }

        public IDictionary<string, object> Properties { get; private set; }

        public IAppBuilder Use(object middleware, params object[] args)
        {
            _middlewares.Add(Tuple.Create(middleware, args ?? new object[0]));
            return this;
        }

        public IAppBuilder New()
        {
            return new AppBuilder(Properties);
        }

        public object Build(Type returnType)
        {
            AppFunc app = env =>
            {
                env["owin.ResponseStatusCode"] = 404;
                return Task.FromResult(0);
            };
            foreach (var item in Enumerable.Reverse(_middlewares))
                app = Encadear(item.Item1, item.Item2, app);
            return app;
        }

        private static AppFunc Encadear(object middleware, object[] args, AppFunc next)
        {
            var funcao = middleware as Func<AppFunc, AppFunc>;
            if (funcao != null)
                return funcao(next);
            var tipo = middleware as Type;
            if (tipo == null)
                throw new ArgumentException("Middleware não suportado: " + middleware);
            var instancia = Activator.CreateInstance(tipo, new object[] { next }.Concat(args).ToArray());
            var invoke = tipo.GetMethod("Invoke", new[] { typeof(IDictionary<string, object>) });
            return env => (Task)invoke.Invoke(instancia, new object[] { env });
        }
    }
}
