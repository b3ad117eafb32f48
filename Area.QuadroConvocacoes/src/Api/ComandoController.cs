/*
 * Exposes a Web API controller whose POST actions each take a command object bound from the
 * request body and pass it unchanged to one method of the injected command data service. Each
 * action returns that service's RespostaComando as the response. The controller holds no state
 * beyond the service reference and adds no checks or mapping, so any validation, persistence or
 * error reporting happens inside the service.
 */
using InfraEstrutura;
using Dominio.Motoristas.Contratos.Dados;
using Dominio.Motoristas.Especificacao.Comandos;
using System.Web.Http;

namespace Area.QuadroConvocacoes.Controllers.Api
{
    public class ComandoController : ApiController
    {
        /// <summary>
        /// Set once in the constructor and shared by every action, so all behaviour of this
        /// controller lives behind this interface.
        /// </summary>
        private readonly IMotoristaComandoServicoDados _motoristaComandoServicoDados;

        /// <summary>
        /// A null argument is stored as-is and would only surface as a NullReferenceException when
        /// an action runs.
        /// </summary>
        public ComandoController(IMotoristaComandoServicoDados motoristaComandoServicoDados)
        {
            _motoristaComandoServicoDados = motoristaComandoServicoDados;
        }

        [HttpPost]
        [ActionName("EditarConfiguracaoConvocacao")]
        public RespostaComando EditarConfiguracaoConvocacao(EditarConfiguracaoConvocacaoComando comando)
        {
            return _motoristaComandoServicoDados.EditarConfiguracaoConvocacao(comando);
        }

        [HttpPost]
        [ActionName("EditarConvocacaoMotorista")]
        public RespostaComando EditarConvocacaoMotorista(EditarConvocacaoMotoristaComando comando)
        {
            // The action and service names differ here: editing a convocation is handled by
            // SalvarEdicaoConvocacao.
            return _motoristaComandoServicoDados.SalvarEdicaoConvocacao(comando);
        }

        [HttpPost]
        [ActionName("FinalizarConvocacaoMotorista")]
        public RespostaComando FinalizarConvocacaoMotorista(FinalizarConvocacaoMotoristaComando comando)
        {
            return _motoristaComandoServicoDados.FinalizarConvocacao(comando);
        }

        [HttpPost]
        [ActionName("ReativarConvocacao")]
        public RespostaComando ReativarConvocacao(ReativarConvocacaoComando comando)
        {
            return _motoristaComandoServicoDados.ReativarConvocacao(comando);
        }

        [HttpPost]
        [ActionName("SalvarAlarmesPassiveisConvocacao")]
        public RespostaComando SalvarAlarmesPassiveisConvocacao(SalvarAlarmesPassiveisConvocacaoComando comando)
        {
            return _motoristaComandoServicoDados.SalvarAlarmesPassiveisConvocacao(comando);
        }

        [HttpPost]
        [ActionName("InvalidarConvocacaoMotorista")]
        public RespostaComando InvalidarConvocacaoMotorista(InvalidarConvocacaoMotoristaComando comando)
        {
            return _motoristaComandoServicoDados.InvalidarConvocacao(comando);
        }

        /// <summary>
        /// Saving and deleting attachments are separate endpoints, each forwarding its own command
        /// type.
        /// </summary>
        [HttpPost]
        [ActionName("SalvarAnexosConvocacao")]
        public RespostaComando SalvarAnexosConvocacao(SalvarAnexosConvocacaoComando comando)
        {
            return _motoristaComandoServicoDados.SalvarAnexosConvocacao(comando);
        }

        [HttpPost]
        [ActionName("DeletaAnexoConvocacao")]
        public RespostaComando DeletaAnexoConvocacao(DeletaAnexoConvocacaoComando comando)
        {
            return _motoristaComandoServicoDados.DeletaAnexoConvocacao(comando);
        }

    }
}
