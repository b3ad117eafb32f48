// Stands in for Apache.NMS's ExceptionListener: the callback a connection reports its failures to.
namespace Apache.NMS
{
    public delegate void ExceptionListener(System.Exception exception);
}
