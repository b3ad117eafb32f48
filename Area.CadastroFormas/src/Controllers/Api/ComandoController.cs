/*
 * Exposes shape commands as HTTP POST actions chosen by action name; each action passes its bound
 * command straight to the injected service and returns that service's RespostaComando unchanged,
 * adding no checks or state of its own.
 */
using InfraEstrutura;
using Dominio.CadastroFormas.Contratos.Dados;
using Dominio.CadastroFormas.Especificacao.Comandos;
using System.Net.Http;
using System.Web.Http;

namespace Area.CadastroFormas.Controllers.Api
{
    public class ComandoController : ApiController
    {
        /// <summary>
        /// Set once through constructor injection and shared by every action; the controller holds
        /// no other state.
        /// </summary>
        private readonly ICadastroFormasComandoServicoDados _servico;
        public ComandoController(ICadastroFormasComandoServicoDados servico)
        {
            _servico = servico;
        }


        /// <summary>
        /// CriarForma and SalvarForma differ only in action name: both take a SalvarFormaComando
        /// and call the same service method, so changing how saving works affects both routes.
        /// </summary>
        [HttpPost]
        [ActionName("CriarForma")]
        public RespostaComando CriarForma(SalvarFormaComando salvarComando)
        {
            return _servico.SalvarForma(salvarComando);
        }
        [HttpPost]
        [ActionName("SalvarForma")]
        public RespostaComando SalvarForma(SalvarFormaComando comando)
        {
            return _servico.SalvarForma(comando);
        }

        [HttpPost]
        [ActionName("ExcluirForma")]
        public RespostaComando ExcluirForma(ExcluirFormaComando comando)
        {
            return _servico.ExcluirForma(comando);
        }

        [HttpPost]
        [ActionName("AtivarForma")]
        public RespostaComando AtivarForma(AtivarFormaComando comando)
        {
            return _servico.AtivarForma(comando);
        }

        [HttpPost]
        [ActionName("AtualizarForma")]
        public RespostaComando AtualizarForma(AtualizarFormaComando comando)
        {
            return _servico.AtualizarForma(comando);
        }

        [HttpPost]
        [ActionName("ImportarForma")]
        public RespostaComando ImportarForma(ImportarFormaComando comando)
        {
            return _servico.ImportarForma(comando);
        }
    }
}
