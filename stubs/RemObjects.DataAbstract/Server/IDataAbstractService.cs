// Stands in for Data Abstract's IDataAbstractService: the base of the generated Data Abstract service
// interfaces.
using RemObjects.SDK;

namespace RemObjects.DataAbstract.Server
{
    public interface IDataAbstractService : IROService
    {
    }
}
