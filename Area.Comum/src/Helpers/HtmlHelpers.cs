using System;
using System.IO;
using System.Web.Mvc;

namespace Area.Comum.Helpers
{
    public static class HtmlHelperExtensions
    {
        /// <summary>
        /// Type text/html makes the browser keep the content as an inert template instead of
        /// running it.
        /// </summary>
        public static ScriptTag BeginHtmlTemplate(this HtmlHelper helper, string id)
        {
            return new ScriptTag(helper, "text/html", id, null);
        }
    }

    /// <summary>
    /// Writes the opening tag on construction and the closing tag on Dispose. Use it in a using
    /// block so that the content written in between lands inside the script element.
    /// </summary>
    public class ScriptTag : IDisposable
    {
        readonly TextWriter writer;
        readonly TagBuilder builder;

        public ScriptTag(HtmlHelper helper, string type, string id, string charset)
        {
            writer = helper.ViewContext.Writer;
            builder = new TagBuilder("script");
            builder.MergeAttribute("type", type);
            builder.MergeAttribute("id", id);

            // This will default to UTF8 unless charset is specified
            charset = string.IsNullOrEmpty(charset) ? "utf-8" : charset;
            builder.MergeAttribute("charset", charset);

            writer.WriteLine(builder.ToString(TagRenderMode.StartTag));
        }
        public void Dispose()
        {
            writer.WriteLine(builder.ToString(TagRenderMode.EndTag));
        }
    }
}
