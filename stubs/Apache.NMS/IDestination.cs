// Stands in for Apache.NMS's IDestination: a place on the broker that messages go to.
namespace Apache.NMS
{
    public interface IDestination
    {
    }
}
