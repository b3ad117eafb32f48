// Stands in for RemObjects SDK's IROService: marks a service interface.
namespace RemObjects.SDK
{
    public interface IROService
    {
    }
}
