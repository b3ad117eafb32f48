namespace Client.Web
{
    using RemObjects.DataAbstract.Server;

    /// <summary>
    /// Contract of the Relatorio service; it declares no calls of its own, only the Data Abstract
    /// service ones.
    /// </summary>
    public interface IRelatorio : RemObjects.DataAbstract.Server.IDataAbstractService
    {
    }
}
