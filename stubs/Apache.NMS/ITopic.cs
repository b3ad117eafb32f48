// Stands in for Apache.NMS's ITopic: a publish-subscribe destination named by TopicName.
namespace Apache.NMS
{
    public interface ITopic : IDestination
    {
        string TopicName { get; }
    }
}
