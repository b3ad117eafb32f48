/*
 * Defines the application-level command service. Each Salvar method takes raw values for one group
 * of settings and returns the saved entity in a generic response, and the service is disposable.
 */
using System;
using System.Collections.Generic;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.ObjetoValor;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.SetoresShape.Contratos.Aplicacao
{
    public interface ISetoresShapeComandoServico : IDisposable
    {
        RespostaComandoGenerico<UsuarioConfiguracao> SalvarConfiguracoesVeiculosMarkers(ConfiguracaoMarker config, int codigoUsuario, int codigoEmpresa);
        /// <summary>
        /// Stop times arrive here as text, while the entity holds them as DateTime values, so
        /// implementations must convert them. Note that apartir comes before acima in the parameter
        /// list.
        /// </summary>
        RespostaComandoGenerico<UsuarioConfiguracao> SalvarTempoVeiculoParado(string tempoParadoApartir, string tempoParadaAcima, int codigoEmpresa);
        RespostaComandoGenerico<UsuarioConfiguracao> SalvarFerramenasVisiveis(bool ferramentaLocalizacao, int codigoEmpresa);
        RespostaComandoGenerico<UsuarioConfiguracao> SalvarUltimasPosicoesVisiveis(int posicaoVisivelDe, int posicaoVisivelAte, int codigoEmpresa);
        RespostaComandoGenerico<TipoVeiculo> SalvarTiposVeiculosConfiguracaoUsuario(IEnumerable<TiposVeiculosConfiguracaoUsuario> tiposVeiculos);
        /// <summary>
        /// Returns a plain bool rather than a response object.
        /// </summary>
        bool SetarComandoTempoReal(int codigoVeiculo, bool acao);

    }
}
