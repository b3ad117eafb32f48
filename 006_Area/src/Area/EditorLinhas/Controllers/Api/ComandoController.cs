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
        private readonly IEditorLinhasComandoServicoDados _servicoDados;

        public ComandoController(IEditorLinhasComandoServicoDados servicoDados)
        {
            _servicoDados = servicoDados;
        }

        [HttpPost]
        [ActionName("AtualizaScreenshotLinha")]
        public bool AtualizaScreenshotLinha(AtualizaScreenshotLinhaComando comando)
        {
            var ret = _servicoDados.AtualizaScreenshotLinha(comando);
            return ret;
        }
        [HttpPost]
        [ActionName("SalvarLinha")]
        public RespostaComando SalvarLinha(SalvarLinhaComando comando)
        {
            var retorno = _servicoDados.SalvarLinha(comando);
            return retorno;
        }

        [HttpPost]
        [ActionName("ClonarLinha")]
        public int ClonarLinha(ClonarLinhaComando comando)
        {
            var retorno = _servicoDados.ClonarLinha(comando);
            return retorno;
        }

        [HttpPost]
        [ActionName("AtualizarLinha")]
        public RespostaComando AtualizarLinha(AtualizarLinhaComando comando)
        {
            var retorno = _servicoDados.AtualizarLinha(comando);
            return retorno;
        }

        [HttpPost]
        [ActionName("AtivarLinha")]
        public RespostaComando AtivarLinha(AtivarLinhaComando comando)
        {
            var retorno = _servicoDados.AtivarLinha(comando);
            return retorno;
        }

        [HttpPost]
        [ActionName("ExcluirLinha")]
        public RespostaComando ExcluirLinha(ExcluirLinhaComando comando)
        {
            var retorno = _servicoDados.ExcluirLinha(comando);
            return retorno;
        }
    }
}
