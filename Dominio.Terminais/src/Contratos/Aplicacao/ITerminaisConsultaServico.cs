/*
 * Declares the read-side contract that the application layer exposes for the terminals module,
 * covering panels, devices, installer views, per-panel display configuration, images and lines.
 * Most members are scoped by a company code or a panel code. Listing queries come in pairs: one
 * overload takes take, skip, typeOrder and asc for paging and ordering, and the other takes only
 * the scope. The two single-item lookups by device or panel code return RespostaConsulta wrappers,
 * while the configuration loaders return value objects directly. The interface extends
 * IDisposable, so the caller owns each instance and disposes it.
 */
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Dominio.Terminais.Contratos.Aplicacao
{
    /// <summary>
    /// ITerminaisConsultaServico para a modulo terminais
    /// </summary>
    public interface ITerminaisConsultaServico : IDisposable
    {
        #region Paineis

        /// <summary>
        /// Método para retornar todos os paineis cadastrados no banco
        /// </summary>
        IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa, int take, int skip, string typeOrder, bool asc);
        /// <summary>
        /// Overload with no paging or ordering arguments, taking only the company code.
        /// </summary>
        IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa);

        /// <summary>
        /// Método para carregar todos os templates.
        /// </summary>
        IEnumerable<Contexto.Terminais.Entidades.Template> CarregarTemplates(int codigoEmpresa);


        #endregion Paineis

        #region Dispositivos

        /// <summary>
        /// Métodos para carregar os dispositivos
        /// </summary>
        DispositivoGrid CarregarDispositivos(int codigoEmpresa, int take, int skip, string typeOrder, bool asc);
        /// <summary>
        /// Overload with no paging or ordering arguments, scoped by the company code alone.
        /// </summary>
        DispositivoGrid CarregarDispositivos(int codigoEmpresa);

        /// <summary>
        /// The three filter members take a user code rather than a company code, and two of them
        /// report their outcome as a bool.
        /// </summary>
        bool AplicarFiltro(ObjetoFiltro filtro, int codigoUsuario);

        IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarConfiguracoes(int codigoEmpresa);

        ObjetoFiltro CarregarFiltroCache(int codigoUsuario);

        bool LimparFiltro(int codigoUsuario);

        IEnumerable<DispositivoEdicao> CarregarTodosDispositivos(int codigoEmpresa);

        IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarTerminais(int codigoEmpresa);

        IEnumerable<Dominio.Terminais.ObjetoValor.LinhaTerminal> CarregarLinhasTerminais(int codigoEmpresa, string terminal);

        /// <summary>
        /// The company code comes first here, while CarregarDescricaoLinhaPorEmpresa in the
        /// terminals data contract takes the line identifier first.
        /// </summary>
        Dominio.Terminais.ObjetoValor.LinhaModelTerminais CarregarDescricaoLinha(int codigoEmpresa, string identificadorLinha);

        byte[] CarregarImagemEmpresaConfig(int codigoPainel);

        #endregion Dispositivos

        #region Métodos

        /// <summary>
        /// Métodos para carregar os dispositivos
        /// </summary>
        RespostaConsulta<DispositivoEdicao> CarregarDispositivoPorCodigo(int codigoDispositivo, int codigoEmpresaUsuario);

        /// <summary>
        /// Método para carregar o painel pelo codigo do painel
        /// </summary>
        RespostaConsulta<PainelAdministrativo> CarregarPainelPorCodigo(int codigoPainel, int codigoEmpresa);

        /// <summary>
        /// Returns an int count for a company code, next to the paged CarregarPaineis overload.
        /// </summary>
        int CarregarTotalPaineis(int codigoEmpresa);

        #endregion Métodos

        /// <summary>
        /// Método para retornar todos os dispositivos cadastrados para o instalador.
        /// </summary>
        /// <returns>Retorna uma lista dispositivos cadastrados na empresa.</returns>
        IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal, int take, int skip, string typeOrder, bool asc);

        /// <summary>
        /// Installer listing with no paging or ordering, scoped by the company code and the
        /// codigoLocal string.
        /// </summary>
        IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal);

        /// <summary>
        /// Takes the same company and codigoLocal scope as the two installer listings above.
        /// </summary>
        int CarregarTotalDispositivosInstalador(int codigoEmpresa, string codigoLocal);

        IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarLocaisInstalador(int codigoEmpresa);

        #region Configuração Colunas
        
        /// <summary>
        /// Every configuration loader in this region is keyed by the panel code alone, with no
        /// company code.
        /// </summary>
        ObjetoValor.PainelFinal.ConfiguracaoColunas CarregarConfiguracaoColunasPorCodigoPainel(int codigoPainel);

        /// <summary>
        /// Returns the PainelTemplate entity from the data context instead of a value object.
        /// </summary>
        Contexto.Terminais.Entidades.PainelTemplate ConsultaConfiguracoesPainel(int codigoPainel);

        ObjetoValor.PainelFinal.ConfiguracaoEmpresa CarregarConfiguracaoEmpresaPorCodigoPainel(int codigoPainel);

        ObjetoValor.PainelFinal.ConfiguracaoVisualizacao CarregarConfiguracaoVisualizacaoPorCodigoPainel(int codigoPainel);

        ObjetoValor.PainelFinal.ConfiguracaoLayout CarregarConfiguracaoLayoutPorCodigoPainel(int codigoPainel);

        /// <summary>
        /// Returns a collection, while SalvarConfiguracaoPlataforma in the command contract takes a
        /// List together with the panel code as a string rather than an int.
        /// </summary>
        IEnumerable<ObjetoValor.PainelFinal.ConfiguracaoPlataforma> CarregarConfiguracaoPlataformaPorCodigoPainel(int codigoPainel);

        ObjetoValor.PainelFinal.ConfiguracaoRodaPe CarregarConfiguracaoRodaPePorCodigoPainel(int codigoPainel);
        #endregion Configuração Colunas

        /// <summary>
        /// Takes no arguments, so it is the only query in this contract not scoped by company or
        /// panel.
        /// </summary>
        List<LinhaPlataforma> CarregarPlataformas();

        byte[] CarregarImagemTipoVeiculo(int codigoTipoVeiculo, int codigoEmpresa);

        /// <summary>
        /// Keyed by the integer img together with the panel code.
        /// </summary>
        byte[] CarregarImagemRodaPe(int img, int codigoPainel);

        /// <summary>
        /// Exposed as IEnumerable here, while the data contract's method of the same name returns a
        /// List.
        /// </summary>
        IEnumerable<Contexto.Terminais.Entidades.PainelLinha> CarregarLinhasPainel(int codigoPainel);
        /// <summary>
        /// The only member of this query contract that returns a RespostaComando instead of data.
        /// </summary>
        RespostaComando TravarPainelConfiguracao(int codigoPainel);

        /// <summary>
        /// Panel-keyed variant of CarregarImagemTipoVeiculo, which takes a company code instead.
        /// </summary>
        byte[] CarregarImagemTipoVeiculoPainel(int codigoTipoVeiculo, int codigoPainel);

        string CarregarIdentificadorPainelPorCodigoPainel(int codigoPainel);
        /// <summary>
        /// Takes an identifier string rather than a numeric code and answers with a bool.
        /// </summary>
        bool CarregarETerminal(string identificadorProximoTerminal);
    }
}
