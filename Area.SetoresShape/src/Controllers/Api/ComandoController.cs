/*
 * Receives POST commands that change a user's map settings and vehicle types, and hands each
 * command object unchanged to the injected data service, returning the service's generic command
 * response as is. The controller holds no state besides that service and performs no validation,
 * so every rule on the command lives in the service.
 */
using System.Web.Http;
using Contexto.Comum.Entidades;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Comandos;
using Dominio.SetoresShape.Contratos.Dados;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Area.SetoresShape.Controllers.Api
{
    public class ComandoController : ApiController
    {
        /// <summary>
        /// Supplied through the constructor; every action delegates to it.
        /// </summary>
        private readonly ISetoresShapeComandoServicoDados _servico;

        public ComandoController(ISetoresShapeComandoServicoDados servico)
        {
            _servico = servico;
        }

        [HttpPost, ActionName("SalvarConfiguracoesMarkers")]
        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarConfiguracoesMarkers(ConfiguracoesMarkersComando comando)
        {
            return _servico.SalvarConfiguracoesMarkers(comando);
        }

        [HttpPost, ActionName("SalvarFerramenasVisiveis")]
        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarFerramenasVisiveis(FerramenasVisiveisComando comando)
        {
            return _servico.SalvarFerramenasVisiveis(comando);
        }

        [HttpPost, ActionName("SalvarTempoVeiculoParado")]
        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarTempoVeiculoParado(TempoVeiculoParadoComando comando)
        {
            return _servico.SalvarTempoVeiculoParado(comando);
        }

        [HttpPost, ActionName("SalvarUltimasPosicoesVisiveis")]
        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarUltimasPosicoesVisiveis(UltimasPosicoesVisiveisComando comando)
        {
            return _servico.SalvarUltimasPosicoesVisiveis(comando);
        }

        /// <summary>
        /// This route calls the same service method as SalvarConfiguracoesMarkers with the same
        /// command type, so both routes save marker settings identically.
        /// </summary>
        [HttpPost, ActionName("SalvarConfiguracoesVeiculosMarkers")]
        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarConfiguracoesVeiculosMarkers(ConfiguracoesMarkersComando comando)
        {
            return _servico.SalvarConfiguracoesMarkers(comando);
        }

        /// <summary>
        /// Unlike the other actions, the response carries a TipoVeiculo rather than a
        /// UsuarioConfiguracao.
        /// </summary>
        [HttpPost, ActionName("SalvarTiposVeiculosConfiguracaoUsuario")]
        public RespostaComandoGenerico<TipoVeiculo> SalvarTiposVeiculosConfiguracaoUsuario(TiposVeiculosConfiguracaoUsuarioComando comando)
        {
            return _servico.SalvarTiposVeiculosConfiguracaoUsuario(comando);
        }
    }
}
