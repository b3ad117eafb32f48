// Stands in for Apache.NMS's IConnection: an open connection to the broker. Messages reach the
// consumers only after Start.
namespace Apache.NMS
{
    public interface IConnection : System.IDisposable
    {
        event ExceptionListener ExceptionListener;

        void Start();

        ISession CreateSession();

        void Close();
    }
}
