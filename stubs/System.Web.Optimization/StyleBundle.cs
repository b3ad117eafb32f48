// Stands in for System.Web.Optimization: a bundle of style sheets served as text/css.
namespace System.Web.Optimization
{
    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath)
            : base(virtualPath, "text/css", "\r\n")
        {
        }
    }
}
