// Stand-in for Microsoft.Owin.Security (not served here): protects data with the machine's
// ProtectedData (DPAPI on Windows, Mono's own key store elsewhere), one entropy per purpose list.
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.Owin.Security.DataProtection
{
    public class DpapiDataProtectionProvider : IDataProtectionProvider
    {
        private readonly string _aplicacao;

        public DpapiDataProtectionProvider() : this("Owin")
        {
        }

        public DpapiDataProtectionProvider(string appName)
        {
            _aplicacao = appName;
        }

        public IDataProtector Create(params string[] purposes)
        {
            return new Protetor(Encoding.UTF8.GetBytes(_aplicacao + "." + string.Join(".", purposes)));
        }

        private class Protetor : IDataProtector
        {
            private readonly byte[] _entropia;

            public Protetor(byte[] entropia)
            {
                _entropia = entropia;
            }

            public byte[] Protect(byte[] userData)
            {
                return ProtectedData.Protect(userData, _entropia, DataProtectionScope.CurrentUser);
            }

            public byte[] Unprotect(byte[] protectedData)
            {
                return ProtectedData.Unprotect(protectedData, _entropia, DataProtectionScope.CurrentUser);
            }
        }
    }
}
