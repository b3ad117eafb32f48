using System;
using System.Linq;
using Owin;

namespace Area
{
    /// <summary>
    /// MapSignalR das áreas sobre o IAppBuilder de stubs/Owin: o do SignalR.Core pede o Owin
    /// assinado, que não é servido, e por isso não se liga na compilação; aqui o mesmo método do
    /// SignalR é chamado em tempo de execução.
    /// </summary>
    public static class ExtensoesOwinSignalR
    {
        #region Métodos

        public static IAppBuilder MapSignalR<T>(this IAppBuilder app, string caminho)
        {
            var extensoes = Type.GetType("Owin.OwinExtensions, Microsoft.AspNet.SignalR.Core", true);
            var metodo = extensoes.GetMethods().Single(m => m.Name == "MapSignalR" && m.IsGenericMethodDefinition
                && m.GetParameters().Length == 2 && m.GetParameters()[1].ParameterType == typeof(string));

            return (IAppBuilder)metodo.MakeGenericMethod(typeof(T)).Invoke(null, new object[] { app, caminho });
        }

        #endregion
    }
}
