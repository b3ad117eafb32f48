/*
 * Exposes the sector module's write operations over Web API. Each POST action takes a command
 * object bound from the request and passes it unchanged to the injected
 * ISetoresComandoServicoDados. It then returns that service's response object to the caller. The
 * controller adds no validation, mapping or state of its own, so every rule about alarms,
 * contestations, justifications, occurrences, company configuration and pacman edits is decided
 * inside the service. In every action the route name given by ActionName is the same as the method
 * name.
 */
using System.Data.SqlClient;
using System.Web.Http;
using Area.Comum.Controllers;
using Contexto.Comum;
using Dominio.Setores.Contratos.Dados;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura;
using Dominio.Setores.Especificacao.Comandos;

namespace Area.Setores.Controllers.Api
{
    public class ComandoController : ApiController
    {
        /// <summary>
        /// The single collaborator, set once in the constructor and used by every action. The
        /// controller never replaces it.
        /// </summary>
        private readonly ISetoresComandoServicoDados _servico;

        /// <summary>
        /// Receives the service by constructor injection. A null argument is stored as is and would
        /// only fail when an action calls it.
        /// </summary>
        public ComandoController(ISetoresComandoServicoDados servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// Every action follows this pattern. It accepts HTTP POST only and is routed by its
        /// ActionName value. Web API binds the complex command parameter from the request body, and
        /// the service's RespostaComando is serialized as the response.
        /// </summary>
        [HttpPost]
        [ActionName("TratarAlarmes")]
        public RespostaComando TratarAlarmes(TratarAlarmeComando tratarAlarmeComando)
        {
            return _servico.TratarAlarmes(tratarAlarmeComando);
        }

        [HttpPost]
        [ActionName("EditarAlarmes")]
        public RespostaComando EditarAlarmes(EditarAlarmeComando editarAlarmeComando)
        {
            return _servico.EditarAlarmes(editarAlarmeComando);
        }

        [HttpPost]
        [ActionName("SalvarContestacao")]
        public RespostaComando SalvarContestacao(SalvarContestacaoComando comando)
        {
            // Contestation actions are separate endpoints with their own command types, so each
            // step's input shape is defined by its command class rather than by this controller.
            return _servico.SalvarContestacao(comando);
        }


        [HttpPost]
        [ActionName("ResponderContestacao")]
        public RespostaComando ResponderContestacao(ResponderContestacaoComando comando)
        {
            return _servico.ResponderContestacao(comando);
        }

        [HttpPost]
        [ActionName("SalvarArquivoContestacao")]
        public RespostaComando SalvarArquivoContestacao(SalvarArquivoContestacaoComando comando)
        {
            return _servico.SalvarArquivoContestacao(comando);
        }

        [HttpPost]
        [ActionName("EditarContestacao")]
        public RespostaComando EditarContestacao(EditarContestacaoComando comando)
        {
            return _servico.EditarContestacao(comando);
        }

        [HttpPost]
        [ActionName("FinalizarContestacao")]
        public RespostaComando FinalizarContestacao(FinalizarContestacaoComando comando)
        {
            return _servico.FinalizarContestacao(comando);
        }

        [HttpPost]
        [ActionName("SalvarOcorrencia")]
        public RespostaComando SalvarOcorrencia(SalvarOcorrenciaComando comando)
        {
            return _servico.SalvarOcorrencia(comando);
        }

        [HttpPost]
        [ActionName("SalvarJustificativa")]
        public RespostaComando SalvarJustificativa(SalvarJustificativaComando comando)
        {
            return _servico.SalvarJustificativa(comando);
        }

        /// <summary>
        /// The only action with a different return type. It hands back the service's
        /// RespostaComandoGenerico&lt;string&gt; instead of a plain RespostaComando, so clients of
        /// this route receive a string-typed payload.
        /// </summary>
        [HttpPost]
        [ActionName("ReprocessarSetores")]
        public RespostaComandoGenerico<string> ReprocessarSetores(ReprocessarSetorComando comando)
        {
            return _servico.ReprocessarSetores(comando);
        }

        [HttpPost]
        [ActionName("SalvarEmpresaConfiguracao")]
        public RespostaComando SalvarEmpresaConfiguracao(SalvarEmpresaConfiguracaoComando comando)
        {
            return _servico.SalvarEmpresaConfiguracao(comando);
        }

        [HttpPost]
        [ActionName("ExcluirJustificativa")]
        public RespostaComando ExcluirJustificativa(ExcluirJustificativaComando comando)
        {
            return _servico.ExcluirJustificativa(comando);
        }

        [HttpPost]
        [ActionName("SalvarArquivoJustificativa")]
        public RespostaComando SalvarArquivoJustificativa(SalvarArquivoJustificativaComando comando)
        {
            return _servico.SalvarArquivoJustificativa(comando);
        }

        [HttpPost]
        [ActionName("ReabrirContestacao")]
        public RespostaComando ReabrirContestacao(ReabrirContestacaoComando comando)
        {
            return _servico.ReabrirContestacao(comando);
        }

        [HttpPost]
        [ActionName("HomologarRD")]
        public RespostaComando HomologarRD(HomologarRDComando comando)
        {
            return _servico.HomologarRD(comando);
        }

        [HttpPost]
        [ActionName("AprovarContestacaoSetores")]
        public RespostaComando AprovarContestacaoSetores(AprovarContestacaoSetoresComando comando)
        {
            return _servico.AprovarContestacaoSetores(comando);
        }

        [HttpPost]
        [ActionName("SalvarEdicaoPacmans")]
        public RespostaComando SalvarEdicaoPacmans(SalvarEdicaoPacmansComando comando)
        {
            return _servico.SalvarEdicaoPacmans(comando);
        }
    }
}
