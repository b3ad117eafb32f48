/*
 * Exposes write operations as HTTP POST actions, each taking a command object and handing it
 * straight to the injected command service, whose RespostaComando is returned as the response
 * body. Only SalvarDispositivo changes the command first, assigning the identifier generator from
 * HelperDispositivo before the service call. The controller keeps no state beyond the service
 * reference and imposes no order between actions, so any sequencing rules live in the service.
 */
using Dominio.Terminais.Comandos;
using InfraEstrutura;
using Dominio.Terminais.Contratos.Dados;
using System.Web.Http;
using Dominio.Terminais.Helpers;

namespace Area.Terminais.Controllers.Api
{
    public class ComandoController : ApiController
    {
        private readonly ITerminaisComandoServicoDados _servico;

        /// <summary>
        /// The constructor has parameters, so Web API can only create this controller through a
        /// configured dependency resolver that supplies the command service; the reference is
        /// stored once and used by every action on that instance.
        /// </summary>
        public ComandoController(ITerminaisComandoServicoDados servico)
        {
            this._servico = servico;
        }

        /// <summary>
        /// ActionName fixes the name that routing matches, so renaming the C# method leaves the URL
        /// unchanged; the command is a complex type, which Web API reads from the request body by
        /// default, and a request with no body passes null through to the service.
        /// </summary>
        [HttpPost]
        [ActionName("AtivarPainel")]
        public RespostaComando AtivarPainel(AtivarPainelComando comando)
        {
            return _servico.AtivarPainel(comando);
        }

        [HttpPost]
        [ActionName("DesativarPainel")]
        public RespostaComando DesativarPainel(DesativarPainelComando comando)
        {
            return _servico.DesativarPainel(comando);
        }

        [HttpPost]
        [ActionName("SalvarDispositivo")]
        public RespostaComando SalvarDispositivo(SalvarDispositivoComando comando)
        {
            // Replaces any GeradorIdentificador the client sent with the helper's value, so the
            // service always receives the server-side one; with no request body comando is null
            // and this line throws NullReferenceException before the service is reached.
            comando.GeradorIdentificador = HelperDispositivo.GeradorIdentificador;
            return _servico.SalvarDispositivo(comando);
        }

        [HttpPost]
        [ActionName("ExcluirDispositivo")]
        public RespostaComando ExcluirDispositivo(ExcluirDispositivoComando comando)
        {
            return _servico.ExcluirDispositivo(comando);
        }

        [HttpPost]
        [ActionName("SalvarPainel")]
        public RespostaComando SalvarPainel(SalvarPainelComando comando)
        {
            return _servico.SalvarPainel(comando);
        }

        [HttpPost]
        [ActionName("ExcluirPainel")]
        public RespostaComando ExcluirPainel(ExcluirPainelComando comando)
        {
            return _servico.ExcluirPainel(comando);
        }

        [HttpPost]
        [ActionName("DesativarDispositivo")]
        public RespostaComando DesativarDispositivo(DesativarDispositivoComando comando)
        {
            return _servico.DesativarDispositivo(comando);
        }

        [HttpPost]
        [ActionName("AtivarDispositivoPainel")]
        public RespostaComando AtivarDispositivoPainel(AtivarDispositivoPainelComando comando)
        {
            return _servico.AtivarDispositivoPainel(comando);
        }


        /// <summary>
        /// Each configuration action below maps one command type to the service method of the same
        /// name, with no checks in between; SalvarConfiguracoes takes its own combined command type
        /// rather than calling the individual actions.
        /// </summary>
        [HttpPost]
        [ActionName("SalvarConfiguracaoColunas")]
        public RespostaComando SalvarConfiguracaoColunas(SalvarConfiguracaoColunasComando comando)
        {
            return _servico.SalvarConfiguracaoColunas(comando);
        }

        [HttpPost]
        [ActionName("SalvarConfiguracaoEmpresa")]
        public RespostaComando SalvarConfiguracaoEmpresa(SalvarConfiguracaoEmpresaComando comando)
        {
            return _servico.SalvarConfiguracaoEmpresa(comando);
        }

        [HttpPost]
        [ActionName("SalvarConfiguracaoVisualizacao")]
        public RespostaComando SalvarConfiguracaoVisualizacao(SalvarConfiguracaoVisualizacaoComando comando)
        {
            return _servico.SalvarConfiguracaoVisualizacao(comando);
        }

        [HttpPost]
        [ActionName("SalvarConfiguracaoPlataforma")]
        public RespostaComando SalvarConfiguracaoPlataforma(SalvarConfiguracaoPlataformaComando comando)
        {
            return _servico.SalvarConfiguracaoPlataforma(comando);
        }

        [HttpPost]
        [ActionName("SalvarConfiguracaoRodaPe")]
        public RespostaComando SalvarConfiguracaoRodaPe(SalvarConfiguracaoRodaPeComando comando)
        {
            return _servico.SalvarConfiguracaoRodaPe(comando);
        }

        [HttpPost]
        [ActionName("SalvarConfiguracaoLayout")]
        public RespostaComando SalvarConfiguracaoLayout(SalvarConfiguracaoLayoutComando comando)
        {
            return _servico.SalvarConfiguracaoLayout(comando);
        }

        [HttpPost]
        [ActionName("SalvarConfiguracoes")]
        public RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando)
        {
            return _servico.SalvarConfiguracoes(comando);
        }

    }
}
