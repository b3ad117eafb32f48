// Stands in for Apache.NMS's IConnectionFactory: opens connections to one broker.
namespace Apache.NMS
{
    public interface IConnectionFactory
    {
        IConnection CreateConnection();
    }
}
