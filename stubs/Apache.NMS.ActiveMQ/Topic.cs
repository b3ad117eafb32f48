// Stands in for Apache.NMS.ActiveMQ's topic destination: a topic of the broker, addressed over
// STOMP as /topic/<name>.
namespace Apache.NMS.ActiveMQ
{
    public class Topic : ITopic
    {
        public Topic(string name)
        {
            TopicName = name;
        }

        public string TopicName { get; }

        internal string Caminho => "/topic/" + TopicName;
    }
}
