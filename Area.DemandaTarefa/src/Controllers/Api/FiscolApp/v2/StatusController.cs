/*
 * Records a device status posted by an app session, using the injected service. The token header
 * selects the session through CarregarSessaoPorToken, and the request body becomes a Status
 * object. Both go into a RegistrarFiscolAppStatusComando, and success is answered with 200 and a
 * header that locates the new status. Any exception is logged and answered with 500.
 */
namespace Area.DemandaTarefa.Controllers.Api.FiscolApp.v2
{
    using Dominio.DemandaTarefa.Comandos;
    using Dominio.DemandaTarefa.Configuracao;
    using Dominio.DemandaTarefa.Contratos.Rest;
    using Dominio.DemandaTarefa.Enumeradores.Rest;
    using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
    using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;
    using Contexto.DemandaTarefa.Entidades.FiscolApp;
    using InfraEstrutura;
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using dtoStatus = Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Status;

    public class StatusController : ApiController
    {
        private IDemandaTarefaServicoRest _servico;

        public StatusController(IDemandaTarefaServicoRest servico)
        {
            _servico = servico;
        }

        [HttpPost]
        public HttpResponseMessage Post()
        {
            try
            {
                // A missing header skips straight to the 401 reply; when it is present, only its
                // first value is used as the token.
                if (Request.Headers.Contains(NomesHeadersRequest.Token.Descricao()))
                {
                    var tokenAcesso = Request.Headers.GetValues(NomesHeadersRequest.Token.Descricao()).First();

                    FiscolAppSessao sessao = _servico.CarregarSessaoPorToken(tokenAcesso);
                    if (sessao != null)
                    {
                        // Blocks on the asynchronous read, so a body that cannot be deserialized
                        // throws and ends in the 500 branch.
                        var status = Request.Content.ReadAsAsync<dtoStatus>().Result;

                        RespostaComando respostaComando = _servico.RegistrarStatusDispositivo(new RegistrarFiscolAppStatusComando(status, sessao.Codigo));
                        if (respostaComando.Sucesso)
                        {
                            // On success the command's Objeto is expected to be the saved
                            // FiscolAppStatus; any other type throws here and becomes a 500.
                            var statusEntidade = (FiscolAppStatus)respostaComando.Objeto;

                            var response = Request.CreateResponse(HttpStatusCode.OK, "Valeu!!");
                            // With a status Codigo of 42, the header value is "/status/42".
                            response.Headers.Add(NomesHeadersRequest.Localization.Descricao(), string.Format("/status/{0}", statusEntidade.Codigo));
                            return response;
                        }
                    }

                }

                // Also reached when no session matches the token or the command fails, so those
                // cases are reported as authentication failures too.
                return Request.CreateResponse(HttpStatusCode.Unauthorized, new Erro(TiposErros.FalhaAutenticacao), Configuracao.GetConfiguracaoJsonFormatter());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return Request.CreateResponse(HttpStatusCode.InternalServerError, new Erro(TiposErros.ProblemaServidor, ex.Message), Configuracao.GetConfiguracaoJsonFormatter());
            }
        }
    }
}
