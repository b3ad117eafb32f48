/*
 * Exposes Web API POST actions that each pass the request's command object to the injected data
 * service and return that service's RespostaComando unchanged. The controller keeps no state of
 * its own beyond the service reference.
 */
using System.Web.Http;
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.Contratos.Dados;
using InfraEstrutura;

namespace Area.DemandaTarefa.Controllers.Api
{
    public class ComandoController : ApiController
    {
        private readonly IDemandaTarefaComandoServicoDados _servico;

        /// <summary>
        /// The service comes in through the constructor, so all behaviour, including any
        /// validation, lives behind IDemandaTarefaComandoServicoDados.
        /// </summary>
        public ComandoController(IDemandaTarefaComandoServicoDados servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// The ActionName value, not the method name, is what the route matches, so renaming the
        /// method keeps its URL.
        /// </summary>
        [HttpPost]
        [ActionName("ExcluirDemanda")]
        public RespostaComando ExcluirDemanda(ExcluirDemandaComando comando)
        {
            return _servico.ExcluirDemanda(comando);
        }

        [HttpPost]
        [ActionName("ExcluirTarefa")]
        public RespostaComando ExcluirTarefa(ExcluirTarefaComando comando)
        {
            return _servico.ExcluirTarefa(comando);
        }

        [HttpPost]
        [ActionName("SalvarDemanda")]
        public RespostaComando SalvarDemanda(SalvarDemandaComando comando)
        {
            return _servico.SalvarDemanda(comando);
        }

        [HttpPost]
        [ActionName("SalvarTarefa")]
        public RespostaComando SalvarTarefa(SalvarTarefaComando comando)
        {
            return _servico.SalvarTarefa(comando);
        }


        [HttpPost]
        [ActionName("EnviarTarefas")]
        public RespostaComando EnviarTarefas(EnviarTarefasComando comando)
        {
            return _servico.EnviarTarefas(comando);
        }

        /// <summary>
        /// A body that fails to bind reaches the service as a null command, since nothing here
        /// checks it.
        /// </summary>
        [HttpPost]
        [ActionName("AlterarVisibilidadeFotoDemanda")]
        public RespostaComando AlterarVisibilidadeFotoDemanda(AlterarVisibilidadeFotoDemandaComando comando)
        {
            return _servico.AlterarVisibilidadeFotoDemanda(comando);
        }

    }
}
