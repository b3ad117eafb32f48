/*
 * Defines the data-side command service. Each Salvar method takes a command object, such as those
 * run by the handlers here, instead of raw values. It returns the same generic responses as the
 * application-level interface.
 */
using System;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Comandos;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.SetoresShape.Contratos.Dados
{
	public interface ISetoresShapeComandoServicoDados : IDisposable
	{
        RespostaComandoGenerico<UsuarioConfiguracao> SalvarConfiguracoesMarkers(ConfiguracoesMarkersComando comando);
        RespostaComandoGenerico<UsuarioConfiguracao> SalvarTempoVeiculoParado(TempoVeiculoParadoComando comando);
        RespostaComandoGenerico<UsuarioConfiguracao> SalvarFerramenasVisiveis(FerramenasVisiveisComando comando);
        RespostaComandoGenerico<UsuarioConfiguracao> SalvarUltimasPosicoesVisiveis(UltimasPosicoesVisiveisComando comando);
        /// <summary>
        /// Unlike the application interface, this interface declares no real-time command method.
        /// </summary>
        RespostaComandoGenerico<TipoVeiculo> SalvarTiposVeiculosConfiguracaoUsuario(TiposVeiculosConfiguracaoUsuarioComando comando);
        
    }
}
