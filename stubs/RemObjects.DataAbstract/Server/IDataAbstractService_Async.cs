// Stands in for Data Abstract's IDataAbstractService_Async: the base of the Begin/End form of the
// generated Data Abstract service interfaces.
using RemObjects.SDK;

namespace RemObjects.DataAbstract.Server
{
    public interface IDataAbstractService_Async : IROService_Async
    {
    }
}
