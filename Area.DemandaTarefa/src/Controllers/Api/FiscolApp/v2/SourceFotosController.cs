/*
 * Web API controller that receives an IDemandaTarefaServicoRest through its constructor and keeps
 * it in a private field.
 */
namespace Area.DemandaTarefa.Controllers.Api.FiscolApp.v2
{
    using Dominio.DemandaTarefa.Contratos.Rest;
    using InfraEstrutura;
    using System.Net.Http;
    using System.Web.Http;

    public class SourceFotosController : ApiController
    {
        private IDemandaTarefaServicoRest _servico;

        public SourceFotosController(IDemandaTarefaServicoRest servico)
        {
            _servico = servico;
        }
    }
}
