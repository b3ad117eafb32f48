using Dominio.Terminais.Comandos;
using InfraEstrutura;
using System;

namespace Dominio.Terminais.Contratos.Dados
{
    /// <summary>
    /// ITerminaisComandoServicoDados para a modulo terminais
    /// </summary>
    public interface ITerminaisComandoServicoDados: IDisposable
    {
        #region Salvar

        /// <summary>
        /// Método para salvar os dispositivos
        /// </summary>
        RespostaComando SalvarDispositivo(SalvarDispositivoComando comando);

        #endregion Salvar

        #region Excluir

        /// <summary>
        /// Método para excluir os dispositivos
        /// </summary>
        RespostaComando ExcluirDispositivo(ExcluirDispositivoComando comando);

        /// <summary>
        /// Métodos para salvar os paineis
        /// </summary>
        RespostaComando SalvarPainel(SalvarPainelComando comando);

        /// <summary>
        /// método para excluir os paineis
        /// </summary>
        RespostaComando ExcluirPainel(ExcluirPainelComando comando);

        #endregion Excluir

        /// <summary>
        /// Método para desativar um dispositivo
        /// </summary>
        RespostaComando DesativarDispositivo(DesativarDispositivoComando comando);

        /// <summary>
        /// Metodo para ativar um dispositivo em um painel
        /// </summary>
        RespostaComando AtivarDispositivoPainel(AtivarDispositivoPainelComando comando);

        /// <summary>
        /// Método para salvar a configuracao das colunas do painel
        /// </summary>
        RespostaComando SalvarConfiguracaoColunas(SalvarConfiguracaoColunasComando comando);

        /// <summary>
        /// Método para salvar a configuracoes da empresa no banco.
        /// </summary>
        RespostaComando SalvarConfiguracaoEmpresa(SalvarConfiguracaoEmpresaComando comando);

        /// <summary>
        /// Método para salvar a configuracoes da vizualizacao no banco.
        /// </summary>
        RespostaComando SalvarConfiguracaoVisualizacao(SalvarConfiguracaoVisualizacaoComando comando);

        /// <summary>
        /// Método para salvar a configuracoes da plataforma no banco.
        /// </summary>
        RespostaComando SalvarConfiguracaoPlataforma(SalvarConfiguracaoPlataformaComando comando);

        /// <summary>
        /// Método para salvar a configuracoes do rodape.
        /// </summary>
        RespostaComando SalvarConfiguracaoRodaPe(SalvarConfiguracaoRodaPeComando comando);

        /// <summary>
        /// Método para desativar o painel.
        /// </summary>
        RespostaComando DesativarPainel(DesativarPainelComando comando);

        /// <summary>
        /// Método para ativar o painel.
        /// </summary>
        RespostaComando AtivarPainel(AtivarPainelComando comando);

        /// <summary>
        /// Método para salvar a configuracoes do Layout
        /// </summary>
        RespostaComando SalvarConfiguracaoLayout(SalvarConfiguracaoLayoutComando comando);

        #region Configuração Geral

        /// <summary>
        /// Método para salvar as cores da configuracao.
        /// </summary>
        RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando);
        #endregion
    }
}
