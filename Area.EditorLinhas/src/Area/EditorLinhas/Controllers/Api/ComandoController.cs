/*
 * Exposes the line editor's write operations as Web API POST actions. Each action takes its
 * command object from the request body, passes it unchanged to the injected data service and
 * returns that service's answer, so nothing is validated or transformed here.
 */
namespace Area.EditorLinhas.Controllers.Api
{
    #region Bibliotecas
    using System.Web.Http;
    using Dominio.EditorLinhas.Comandos;
    using Dominio.EditorLinhas.Contratos.Dados;
    using InfraEstrutura;
    #endregion

    public class ComandoController : ApiController
    {
        /// <summary>
        /// Supplied by the dependency container through the constructor; it is the only state the
        /// controller holds.
        /// </summary>
        private readonly IEditorLinhasComandoServicoDados _servicoDados;

        public ComandoController(IEditorLinhasComandoServicoDados servicoDados)
        {
            _servicoDados = servicoDados;
        }

        [HttpPost]
        [ActionName("AtualizaScreenshotLinha")]
        public bool AtualizaScreenshotLinha(AtualizaScreenshotLinhaComando comando)
        {
            return _servicoDados.AtualizaScreenshotLinha(comando);
        }
        [HttpPost]
        [ActionName("SalvarLinha")]
        public RespostaComando SalvarLinha(SalvarLinhaComando comando)
        {
            return _servicoDados.SalvarLinha(comando);
        }

        /// <summary>
        /// The integer reply is whatever the data service returns for the clone; this action adds
        /// nothing to it.
        /// </summary>
        [HttpPost]
        [ActionName("ClonarLinha")]
        public int ClonarLinha(ClonarLinhaComando comando)
        {
            return _servicoDados.ClonarLinha(comando);
        }

        [HttpPost]
        [ActionName("AtualizarLinha")]
        public RespostaComando AtualizarLinha(AtualizarLinhaComando comando)
        {
            return _servicoDados.AtualizarLinha(comando);
        }

        [HttpPost]
        [ActionName("AtivarLinha")]
        public RespostaComando AtivarLinha(AtivarLinhaComando comando)
        {
            return _servicoDados.AtivarLinha(comando);
        }

        [HttpPost]
        [ActionName("ExcluirLinha")]
        public RespostaComando ExcluirLinha(ExcluirLinhaComando comando)
        {
            return _servicoDados.ExcluirLinha(comando);
        }
    }
}
