/*
 * An MVC result that serializes Data with an XmlSerializer for type T and sends it as a text/xml
 * attachment.
 */
using System;
using System.IO;
using System.Web.Mvc;
using System.Xml.Serialization;

namespace Area.VeiculosGenerico.Helpers
{
    public class HelperXmlResult<T> : ActionResult
    {
        public T Data { private get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext;

            // Turning buffering on and clearing first drops any output already written, so the
            // download holds only the XML. The file name is the current time in the given format
            // plus .xml.
            response.Response.Buffer = true;
            response.Response.Clear();
            var nomeArquivo = DateTime.Now.ToString("ddmmyyyyhhss") + ".xml";
            response.Response.AddHeader("content-disposition", "attachment; filename=" + nomeArquivo);
            response.Response.ContentType = "text/xml";
            using (var sw = new StringWriter())
            {
                var xs = new XmlSerializer(typeof(T));
                xs.Serialize(sw, Data);
                response.Response.Write(sw);
            }
        }
    }
}
