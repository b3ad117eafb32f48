// Stand-in for Microsoft.Owin.Security (not served here): the provider an OWIN host puts in the
// builder's properties, if any.
using Owin;

namespace Microsoft.Owin.Security.DataProtection
{
    public static class AppBuilderExtensions
    {
        private const string Chave = "security.DataProtectionProvider";

        public static void SetDataProtectionProvider(this IAppBuilder app, IDataProtectionProvider dataProtectionProvider)
        {
            app.Properties[Chave] = dataProtectionProvider;
        }

        public static IDataProtectionProvider GetDataProtectionProvider(this IAppBuilder app)
        {
            object provedor;
            return app.Properties.TryGetValue(Chave, out provedor) ? provedor as IDataProtectionProvider : null;
        }
    }
}
