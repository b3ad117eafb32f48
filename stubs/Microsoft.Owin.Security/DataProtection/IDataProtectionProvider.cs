// Stand-in for Microsoft.Owin.Security (not served here): the data protection that SignalR uses
// for its connection tokens.
namespace Microsoft.Owin.Security.DataProtection
{
    public interface IDataProtectionProvider
    {
        IDataProtector Create(params string[] purposes);
    }
}
