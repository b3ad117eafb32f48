/*
 * Exposes the settings-saving commands behind a layer that turns any exception into a logged error
 * and a null result. The constructor builds a chain. This class delegates to
 * SetoresShapeComandoServicoDadosEventos, which delegates to SetoresShapeComandoServicoDadosBD,
 * which sends each command over the command bus and casts the reply. Dispose walks the same chain,
 * so the bus and database service given to the constructor are disposed along with this object.
 */
using Contexto.SetoresShape.DB;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Comandos;
using Dominio.SetoresShape.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.SetoresShape.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class SetoresShapeComandoServicoDados : ISetoresShapeComandoServicoDados
    {
        /// <summary>
        /// Head of the delegation chain. Dispose sets it to null, so a call after disposal raises a
        /// NullReferenceException inside the try, which is logged and turned into a null result.
        /// </summary>
        private ISetoresShapeComandoServicoDados _servicoComandoDados;

        public SetoresShapeComandoServicoDados(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoSetoresShape> servicoBD)
        {
            // The bus and database service are passed down the chain rather than kept here. This
            // class reaches them only through the inner service.
            _servicoComandoDados = new SetoresShapeComandoServicoDadosEventos(barramentoComando, servicoBD);
        }

        public void Dispose()
        {
            if (_servicoComandoDados != null)
            {
                _servicoComandoDados.Dispose();
                // Nulling the field makes a second Dispose call skip the inner dispose.
                _servicoComandoDados = null;
            }

        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarConfiguracoesMarkers(ConfiguracoesMarkersComando comando)
        {
            try
            {
                return _servicoComandoDados.SalvarConfiguracoesMarkers(comando);
            }
            catch (System.Exception erro)
            {
                // Callers receive null rather than an exception. A null also comes back when the
                // bus reply is not of the expected response type, because the innermost layer
                // casts with as. So null alone does not tell which case happened.
                Logger.Error(erro);

                return null;
            }
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarFerramenasVisiveis(FerramenasVisiveisComando comando)
        {
            try
            {
                return _servicoComandoDados.SalvarFerramenasVisiveis(comando);
            }
            catch (System.Exception erro)
            {
                Logger.Error(erro);

                return null;
            }
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarTempoVeiculoParado(TempoVeiculoParadoComando comando)
        {
            try
            {
                return _servicoComandoDados.SalvarTempoVeiculoParado(comando);
            }
            catch (System.Exception erro)
            {
                Logger.Error(erro);

                return null;
            }
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarUltimasPosicoesVisiveis(UltimasPosicoesVisiveisComando comando)
        {
            try
            {
                return _servicoComandoDados.SalvarUltimasPosicoesVisiveis(comando);
            }
            catch (System.Exception erro)
            {
                Logger.Error(erro);

                return null;
            }
        }

        public RespostaComandoGenerico<TipoVeiculo> SalvarTiposVeiculosConfiguracaoUsuario(TiposVeiculosConfiguracaoUsuarioComando comando)
        {
            try
            {
                return _servicoComandoDados.SalvarTiposVeiculosConfiguracaoUsuario(comando);
            }
            catch (System.Exception erro)
            {
                // Same handling as the other methods, but the response is typed for TipoVeiculo
                // instead of UsuarioConfiguracao.
                Logger.Error(erro);

                return null;
            }
        }
    }
}
