/*
 * Serves an MVC page and a POST endpoint that records a batch of login events through the
 * application command service. The outcome is returned as a RespostaComando serialized by ToJson,
 * so exceptions do not reach the caller.
 */
namespace Area.Autenticador.Controllers
{
    #region Using

    using InfraEstrutura;
    using Dominio.Autenticador.Contratos.Aplicacao;
    using Dominio.Autenticador.ObjetoValor;
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;

    #endregion
    public class DadosLoginController : Controller
    {
        private readonly IAutenticadorComandoServico _servicoComando;

        public DadosLoginController(IAutenticadorComandoServico autenticadorComando)
        {
            _servicoComando = autenticadorComando;
        }

        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public string RegistrarEventoLogin(List<DadosLoginOV> dadosLogin)
        {
            // On failure the exception is logged and its message is returned in Objeto with
            // Sucesso false. On success Objeto is an empty string, so clients must check Sucesso
            // rather than Objeto.
            try
            {
                _servicoComando.SalvarEventoLogin(dadosLogin);
                return new RespostaComando { Sucesso = true, Objeto = "" }.ToJson();
            }
            catch (Exception error)
            {
                Logger.Error(error);
                return new RespostaComando { Sucesso = false, Objeto = error.Message }.ToJson();
            }

        }
    }
}
