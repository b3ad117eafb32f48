// Stand-in for PushSharp's push channel (package PushSharp, a client of Google Cloud Messaging, which
// cannot be reached here): the project only names the type in its event signatures.
namespace PushSharp.Core
{
    public interface IPushChannel
    {
    }
}
