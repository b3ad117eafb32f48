/*
 * Passes every command straight through to a SetoresShapeComandoServicoDadosBD that it builds from
 * the bus and database service, forming the middle link of the chain. It adds no behaviour of its
 * own. Exceptions from the bus are not caught here and reach the caller unchanged; in the shown
 * chain that caller is the logging wrapper.
 */
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Comandos;
using Dominio.SetoresShape.Contratos.Dados;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.SetoresShape.DB;

namespace Dominio.SetoresShape.Servicos.Dados
{
    public class SetoresShapeComandoServicoDadosEventos : ISetoresShapeComandoServicoDados
    {
        private ISetoresShapeComandoServicoDados _servicoComandoDados;

        public SetoresShapeComandoServicoDadosEventos(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoSetoresShape> servicoBD)
        {
            // The inner service is created here rather than injected. Disposing this object
            // therefore disposes the bus and database service that were passed in.
            _servicoComandoDados = new SetoresShapeComandoServicoDadosBD(barramentoComando, servicoBD);
        }

        public void Dispose()
        {
            // Guarded and then nulled, so Dispose can be called more than once without disposing
            // the inner service twice.
            if (_servicoComandoDados != null)
            {
                _servicoComandoDados.Dispose();
                _servicoComandoDados = null;
            }

        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarConfiguracoesMarkers(ConfiguracoesMarkersComando comando)
        {
            // No try/catch at this level. Failures propagate to the outer wrapper, which logs them
            // and returns null.
            return _servicoComandoDados.SalvarConfiguracoesMarkers(comando);
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarFerramenasVisiveis(FerramenasVisiveisComando comando)
        {
            return _servicoComandoDados.SalvarFerramenasVisiveis(comando);
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarTempoVeiculoParado(TempoVeiculoParadoComando comando)
        {
            return _servicoComandoDados.SalvarTempoVeiculoParado(comando);
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarUltimasPosicoesVisiveis(UltimasPosicoesVisiveisComando comando)
        {
            return _servicoComandoDados.SalvarUltimasPosicoesVisiveis(comando);
        }

        public RespostaComandoGenerico<TipoVeiculo> SalvarTiposVeiculosConfiguracaoUsuario(TiposVeiculosConfiguracaoUsuarioComando comando)
        {
            return _servicoComandoDados.SalvarTiposVeiculosConfiguracaoUsuario(comando);
        }
    }
}
