/*
 * Receives device edits and forwards each save or delete to the command service. It returns the
 * service's result serialized with ToJson(false) as a plain string response.
 */
#region using

using System.Web.Mvc;
using Dominio.Comum.Contratos.Aplicacao;
using Dominio.Terminais.Contratos.Aplicacao;
using InfraEstrutura;

#endregion

namespace Area.Terminais.Controllers
{
    public class TerminaisController : Controller
    {
        private ITerminaisConsultaServico _servico;
        private ITerminaisComandoServico _servicoComando;
        private IComumConsultaServico _comumServico;
        public TerminaisController(ITerminaisConsultaServico servico, ITerminaisComandoServico servicoComando, IComumConsultaServico comumServico)
        {
            _servicoComando = servicoComando;
            _servico = servico;
            _comumServico = comumServico;
        }

        public string SalvarDispositivo(Dominio.Terminais.ObjetoValor.DispositivoEdicao dispositivo)
        {
            // The command result goes back as JSON text in a string, not wrapped in a JsonResult.
            var retorno = _servicoComando.SalvarDispositivo(dispositivo);

            return retorno.ToJson(false);
        }

        public string ExcluirDispositivo(Dominio.Terminais.ObjetoValor.DispositivoEdicao dispositivo)
        {
            // Deleting needs only the posted device's Codigo; every other field of the bound
            // object is ignored.
            var retorno = _servicoComando.ExcluirDispositivo(dispositivo.Codigo);

            return retorno.ToJson(false);
        }
    }
}
