/*
 * Wraps view markup in a script element of type text/html so the markup can serve as a client-side
 * template. Use it in a using block: the constructor writes the start tag to the view's writer and
 * Dispose writes the end tag. If Dispose is never called, the element is left open.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace Area.CadastroFormas.Helpers
{
    public static class HtmlHelperExtensions
    {
        public static ScriptTag BeginHtmlTemplate(this HtmlHelper helper, string id)
        {
            return new ScriptTag(helper, "text/html", id, null);
        }
    }

    public class ScriptTag : IDisposable
    {
        private readonly TextWriter writer;
        private readonly TagBuilder builder;

        public ScriptTag(HtmlHelper helper, string type, string id, string charset)
        {
            this.writer = helper.ViewContext.Writer;

            this.builder = new TagBuilder("script");
            this.builder.MergeAttribute("type", type);
            this.builder.MergeAttribute("id", id);

            // A null or empty charset becomes utf-8; BeginHtmlTemplate always passes null here.
            charset = string.IsNullOrEmpty(charset) ? "utf-8" : charset;
            this.builder.MergeAttribute("charset", charset);

            writer.WriteLine(this.builder.ToString(TagRenderMode.StartTag));
        }

        public void Dispose()
        {
            writer.WriteLine(this.builder.ToString(TagRenderMode.EndTag));
        }
    }
}
