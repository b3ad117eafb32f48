using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using Dominio.Terminais.Eventos;
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Dominio.Terminais.Contratos.Aplicacao
{
    /// <summary>
    /// ITerminaisComandoServico para a modulo terminais
    /// </summary>
    public interface ITerminaisComandoServico: IDisposable
    {
        /// <summary>
        /// Método para salvar os dispositivos
        /// </summary>
        RespostaComando SalvarDispositivo(DispositivoEdicao dispositivo);

        /// <summary>
        /// Método para excluir dispositivos
        /// </summary>
        RespostaComando ExcluirDispositivo(int codigoDispositivo);

        /// <summary>
        /// Metodo para salvar os paineis
        /// </summary>
        RespostaComando SalvarPainel(PainelAdministrativo painel);

        /// <summary>
        /// Método para excluir os paineis
        /// </summary>
        RespostaComando ExcluirPainel(int codigoPainel);

        /// <summary>
        /// Método para desativar um dispositivo
        /// </summary>
        RespostaComando DesativarDispositivo(int codigo, int codigoPainel = 0);

        /// <summary>
        /// Metodo para ativar um dispositivo em um painel
        /// </summary>
        RespostaComando AtivarDispositivoPainel(int codigoDispositivo, int codigoDispositivoInstalado, int codigoPainel);

        /// <summary>
        /// Método para salvar a configuracao das colunas do painel
        /// </summary>
        RespostaComando SalvarConfiguracaoColunas(ConfiguracaoColunas configuracaoColunas);

        /// <summary>
        /// Método para salvar a configuracoes da empresa no banco.
        /// </summary>
        RespostaComando SalvarConfiguracaoEmpresa(ConfiguracaoEmpresa configuracaoEmpresa);

        /// <summary>
        /// Método para salvar a configuracoes da vizualizacao no banco.
        /// </summary>
        RespostaComando SalvarConfiguracaoVisualizacao(ConfiguracaoVisualizacao configuracaoVisualizacao, int codigoEmpresa);

        /// <summary>
        /// Método para salvar a configuracoes da plataforma no banco.
        /// </summary>
        RespostaComando SalvarConfiguracaoPlataforma(List<ConfiguracaoPlataforma> configuracaoPlataforma, string codigoPainel);

        /// <summary>
        /// Método para salvar a configuracoes do rodape.
        /// </summary>
        RespostaComando SalvarConfiguracaoRodaPe(ConfiguracaoRodaPe configuracaoRodaPe);

        /// <summary>
        /// Método para salvar as cores da configuracao.
        /// </summary>
        RespostaComando SalvarConfiguracoes(Configuracao configuracao);

        /// <summary>
        /// Método para salvar a configuracoes do Layout
        /// </summary>
        RespostaComando SalvarConfiguracaoLayout(ConfiguracaoLayout configuracaoLayout);
        /// <summary>
        /// Activation takes the consumer that receives the panel's traffic. Deactivation takes only
        /// the panel code, so it must work without a consumer reference.
        /// </summary>
        void AtivarPainel(int CodigoPainel, ConsumidorPaineis consumidor);
        /// <summary>
        /// Unlike the other commands, these two return nothing, so a failure cannot be reported
        /// through a RespostaComando.
        /// </summary>
        void DesativarPainel(int CodigoPainel);
    }
}
