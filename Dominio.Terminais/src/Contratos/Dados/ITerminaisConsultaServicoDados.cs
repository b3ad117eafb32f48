/*
 * Declares the data-access read contract for the terminals module, with member names that largely
 * mirror those of the application query contract. Unlike that contract, the by-code lookups here
 * return bare objects instead of RespostaConsulta wrappers and take no company code, and several
 * results are typed as List. Paged listings take take, skip, typeOrder and asc, beside overloads
 * scoped only by the company code. The interface extends IDisposable, so callers dispose each
 * instance.
 */
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Dominio.Terminais.Contratos.Dados
{
    /// <summary>
    /// ITerminaisConsultaServicoDados para a modulo terminais
    /// </summary>
    public interface ITerminaisConsultaServicoDados : IDisposable
    {
        #region Paineis

        /// <summary>
        /// Método para carregar os templates.
        /// </summary>
        IEnumerable<Contexto.Terminais.Entidades.Template> CarregarTemplates(int codigoEmpresa);

        /// <summary>
        /// Método para retornar todos os paineis cadastrados no banco
        /// </summary>
        IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa, int take, int skip, string typeOrder, bool asc);

        /// <summary>
        /// Overload with no paging or ordering arguments, taking only the company code.
        /// </summary>
        IEnumerable<PainelAdministrativo> CarregarPaineis(int codEmpresa);

        #endregion Paineis

        #region Dispositivos
        /// <summary>
        /// Metodos para carregar os dispositivos
        /// </summary>
        DispositivoGrid CarregarDispositivos(int codigoEmpresa, int take, int skip, string typeOrder, bool asc);
        /// <summary>
        /// Unpaged overload of CarregarDispositivos, scoped by the company code alone.
        /// </summary>
        DispositivoGrid CarregarDispositivos(int codigoEmpresa);
        #endregion Dispositivos

        #region Carregar por codigo

        /// <summary>
        /// Metodos para carregar os dispositivos
        /// </summary>
        DispositivoEdicao CarregarDispositivoPorCodigo(int codigoDispositivo);
        /// <summary>
        /// Returns the same element type as CarregarConfiguracoes below, and both are scoped by the
        /// company code.
        /// </summary>
        IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarTerminais(int codigoEmpresa);


        /// <summary>
        /// Returns DispositivoEdicao items for a company, the same type that
        /// CarregarDispositivoPorCodigo returns as a single object.
        /// </summary>
        IEnumerable<DispositivoEdicao> CarregarTodosDispositivos(int codigoEmpresa);


        IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarConfiguracoes(int codigoEmpresa);

        #endregion Carregar por codigo

        #region Linhas

        /// <summary>
        /// Scoped by the company code plus a terminal string.
        /// </summary>
        IEnumerable<Dominio.Terminais.ObjetoValor.LinhaTerminal> CarregarLinhasTerminais(int codigoEmpresa, string terminal);

        #endregion

        #region Dispositivos

        /// <summary>
        /// Metodo para pesquisar um painel por codigo
        /// </summary>
        PainelAdministrativo CarregarPainelPorCodigo(int codigoPainel);

        /// <summary>
        /// Método para retornar quantidade de paineis cadastrados no banco
        /// </summary>
        int CarregarTotalPaineis(int codigoEmpresa);

        /// <summary>
        /// Método para retornar todos os dispositivos cadastrados para o instalador.
        /// </summary>
        IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal, int take, int skip, string typeOrder, bool asc);

        /// <summary>
        /// Installer listing with no paging or ordering, scoped by company and the codigoLocal
        /// string.
        /// </summary>
        IEnumerable<DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal);

        /// <summary>
        /// Count over the same company and codigoLocal scope as the installer listings.
        /// </summary>
        int CarregarTotalDispositivosInstalador(int codigoEmpresa, string codigoLocal);

        IEnumerable<Dominio.Terminais.ObjetoValor.Terminais> CarregarLocaisInstalador(int codigoEmpresa);

        /// <summary>
        /// One member serves both directions: the ativacao flag tells activation from deactivation,
        /// and the result is a sequence of string codes for the given device.
        /// </summary>
        IEnumerable<string> CarregarCodigosTerminaisAtivacaoDesativacaoDispositivoPainel(int codigoDispositivo, bool ativacao);

        #endregion Dispositivos

        #region Configuração Colunas

        /// <summary>
        /// The configuration loaders in this region take only a panel code.
        /// </summary>
        ObjetoValor.PainelFinal.ConfiguracaoColunas CarregarConfiguracaoColunasPorCodigoPainel(int codigoPainel);

        /// <summary>
        /// Returns the PainelTemplate entity from the data context rather than a value object.
        /// </summary>
        Contexto.Terminais.Entidades.PainelTemplate ConsultaConfiguracoesPainel(int codigoPainel);

        ObjetoValor.PainelFinal.ConfiguracaoEmpresa CarregarConfiguracaoEmpresaPorCodigoPainel(int codigoPainel);

        ObjetoValor.PainelFinal.ConfiguracaoVisualizacao CarregarConfiguracaoVisualizacaoPorCodigoPainel(int codigoPainel);

        /// <summary>
        /// The only configuration loader here that returns a collection rather than a single
        /// object.
        /// </summary>
        IEnumerable<ObjetoValor.PainelFinal.ConfiguracaoPlataforma> CarregarConfiguracaoPlataformaPorCodigoPainel(int codigoPainel);

        ObjetoValor.PainelFinal.ConfiguracaoRodaPe CarregarConfiguracaoRodaPePorCodigoPainel(int codigoPainel);

        ObjetoValor.PainelFinal.ConfiguracaoLayout CarregarConfiguracaoLayoutPorCodigoPainel(int codigoPainel);

        #endregion Configuração Colunas
        /// <summary>
        /// Parameterless, the only member of this contract with no company or panel scope.
        /// </summary>
        List<LinhaPlataforma> CarregarPlataformas();

        byte[] CarregarImagemEmpresaConfig(int codigoPainel);

        byte[] CarregarImagemTipoVeiculo(int codigoTipoVeiculo, int codigoEmpresa);

        /// <summary>
        /// Keyed by the integer img together with the panel code.
        /// </summary>
        byte[] CarregarImagemRodaPe(int img, int codigoPainel);

        /// <summary>
        /// Typed as List here, while the application contract exposes the same query as
        /// IEnumerable.
        /// </summary>
        List<Contexto.Terminais.Entidades.PainelLinha> CarregarLinhasPainel(int codigoPainel);

        /// <summary>
        /// Panel-keyed counterpart of CarregarImagemTipoVeiculo, which takes a company code
        /// instead.
        /// </summary>
        byte[] CarregarImagemTipoVeiculoPainel(int codigoTipoVeiculo, int codigoPainel);

        string CarregarIdentificadorPainelPorCodigoPainel(int codigoPainel);
    }
}
