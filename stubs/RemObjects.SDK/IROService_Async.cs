// Stands in for RemObjects SDK's IROService_Async: marks the Begin/End form of a service interface.
namespace RemObjects.SDK
{
    public interface IROService_Async
    {
    }
}
