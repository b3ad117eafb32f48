namespace Client.Web
{
    using RemObjects.DataAbstract.Server;
    using RemObjects.SDK;

    /// <summary>
    /// Begin/End form of IRelatorio.
    /// </summary>
    public interface IRelatorio_Async : RemObjects.DataAbstract.Server.IDataAbstractService_Async, RemObjects.SDK.IROService_Async, RemObjects.SDK.IROService
    {
    }
}
