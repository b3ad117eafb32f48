/*
 * Sends each settings command to the command bus and casts whatever the bus returns to the
 * response type the interface declares. It is the bottom link of the delegation chain and owns the
 * bus and the database service it is given, disposing both. None of the command methods here reads
 * the database service; it is held only so it can be disposed.
 */
using System;
using Contexto.SetoresShape.DB;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Comandos;
using Dominio.SetoresShape.Contratos.Dados;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.SetoresShape.Servicos.Dados
{
    public class SetoresShapeComandoServicoDadosBD : ISetoresShapeComandoServicoDados
    {
        private IBarramentoComando _barramentoComando;
        private IConsultaEntidadesDominioServico<ContextoSetoresShape> _servicoBD;

        public SetoresShapeComandoServicoDadosBD(IBarramentoComando barramento, IConsultaEntidadesDominioServico<ContextoSetoresShape> servicoBD)
        {
            this._barramentoComando = barramento;
            this._servicoBD = servicoBD;
        }

        /// <summary>
        /// Both dependencies are disposed through a cast to IDisposable. Each field is then set to
        /// null, so a repeated call finds nothing left to dispose.
        /// </summary>
        public void Dispose()
        {
            if (_barramentoComando != null)
            {
                ((IDisposable)_barramentoComando).Dispose();
                _barramentoComando = null;
            }

            if (_servicoBD != null)
                ((IDisposable)_servicoBD).Dispose();

            _servicoBD = null;
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarConfiguracoesMarkers(ConfiguracoesMarkersComando comando)
        {
            // The as cast yields null rather than throwing when the bus returns null or a response
            // of another type. Callers get null in both cases.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<UsuarioConfiguracao>;
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarFerramenasVisiveis(FerramenasVisiveisComando comando)
        {
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<UsuarioConfiguracao>;
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarTempoVeiculoParado(TempoVeiculoParadoComando comando)
        {
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<UsuarioConfiguracao>;
        }

        public RespostaComandoGenerico<UsuarioConfiguracao> SalvarUltimasPosicoesVisiveis(UltimasPosicoesVisiveisComando comando)
        {
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<UsuarioConfiguracao>;
        }

        public RespostaComandoGenerico<TipoVeiculo> SalvarTiposVeiculosConfiguracaoUsuario(TiposVeiculosConfiguracaoUsuarioComando comando)
        {
            // Unlike the four methods above, the reply is cast to a response typed for TipoVeiculo
            // rather than UsuarioConfiguracao.
            return _barramentoComando.EnviarComandoGenerico(comando) as RespostaComandoGenerico<TipoVeiculo>;
        }
    }
}
