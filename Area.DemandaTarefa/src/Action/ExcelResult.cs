using System.Text;
using System.Web.Mvc;

namespace Area.DemandaTarefa.Action
{
    /// <summary>
    /// Envia o conteúdo do relatório (texto separado por ";") como arquivo para download, com o
    /// nome dado em Arquivo.
    /// </summary>
    public class ExcelResult : ActionResult
    {
        public string Arquivo { get; set; }

        public string XmlStream { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.ContentEncoding = Encoding.UTF8;
            response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}", Arquivo));

            // O BOM faz o Excel ler os acentos do arquivo como UTF-8.
            var conteudo = Encoding.UTF8.GetBytes(XmlStream ?? string.Empty);
            var preambulo = Encoding.UTF8.GetPreamble();
            response.OutputStream.Write(preambulo, 0, preambulo.Length);
            response.OutputStream.Write(conteudo, 0, conteudo.Length);
        }
    }
}
