// Stands in for System.Web.Optimization: a bundle of JavaScript files served as text/javascript.
namespace System.Web.Optimization
{
    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath)
            : base(virtualPath, "text/javascript", "\r\n;\r\n")
        {
        }
    }
}
