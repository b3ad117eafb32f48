using System.Web.Mvc;

namespace Area.Setores.Controllers
{
    public partial class SetoresController
    {
        #region Respostas

        /// <summary>
        /// Sends the user to the Error controller's Index with a fixed title and message, rather
        /// than returning an empty file result.
        /// </summary>
        private ActionResult GetFileNotFoundMessage()
            => RedirectToAction("Index", "Error", new { message = "As informações fornecidas parecem não ser válidas", title = "Arquivo Não Encontrado" });

        #endregion
    }
}
