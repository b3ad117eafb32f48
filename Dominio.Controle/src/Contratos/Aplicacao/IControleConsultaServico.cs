/*
 * Contract for read-only queries behind the configuration screens. It covers applications,
 * vertical tables and their fields, table links, quick messages, alerts, configurations,
 * operations, macros, change history and a per-user filter cache. Most lookups are scoped by
 * company code, and some are keyed by a table, link, application or configuration code.
 */
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Contexto.Controle.Entidades.TabelasVerticais;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Enumeradores;
using System;
using System.Collections.Generic;
using Dominio.Controle.ObjetoValor;
using System.Net.Http;
using Dominio.Controle.ObjetoValor.TabelasVerticais;
using InfraEstrutura.Geral;

namespace Dominio.Controle.Contratos.Aplicacao
{
    public interface IControleConsultaServico : IDisposable
    {
        IEnumerable<ConfiguracaoApp> CarregarAplicacoes(int codigoEmpresa);
        IEnumerable<TabelaVertical> CarregarEntidades(int codigoEmpresa);
        /// <summary>
        /// Paged listing: take is the page size, skip the number of items skipped, typeOrder the
        /// sort key and orderAsc its direction.
        /// </summary>
        Dominio.Controle.ObjetoValor.MensagensRapidas CarregarMensagensRapidas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa);
        /// <summary>
        /// Overloaded by CarregarCamposTabelaVertical(List&lt;int&gt;) below, which loads fields
        /// for several tables in one call.
        /// </summary>
        IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVertical(int codigoTabela);
        IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabela(int codigoConfigAppTabela);
        /// <summary>
        /// Returns a single link, while the List&lt;int&gt; overload below returns several.
        /// </summary>
        VinculacaoTabela CarregarVinculacaoTabela(int codigoVinculacaoTabela);
        IEnumerable<VinculacaoTabela> CarregarVinculacoes(int codigoEmpresa);
        Dominio.Controle.ObjetoValor.Alertas CarregarAlertas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa);

        IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVertical(List<int> codigoTabela);
        Dominio.Controle.ObjetoValor.Configuracoes CarregarConfiguracoes(int codigoEmpresa);
        IEnumerable<VinculacaoTabela> CarregarVinculacaoTabela(List<int> codigoVinculacaoTabela);
        /// <summary>
        /// codigoOperacao is nullable, so the query can run without a specific operation.
        /// </summary>
        IEnumerable<ItemCombobox> CarregarOperacoes(int codigoEmpresa, int? codigoOperacao);
        IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppVinculacao(int codigoConfigAppVinculacao);
        /// <summary>
        /// Narrows the fields of one vertical table to those configured for the given application.
        /// </summary>
        IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabelaVertical(int codigoTabela, int codigoAplicacao);
        IEnumerable<ItemCombobox> CarregarMacros(int codigoOperacao);
        Contexto.Controle.Entidades.AssistenteOpMensagens CarregarMensagemPorCodigo(int codigo);
        Dominio.Controle.ObjetoValor.Alerta CarregarAlertaPorCodigo(int codigo);
        ListaMacros CarregarListaMacros(int codigoMacro);
        IEnumerable<Aplicacoes> CarregarAplicacoesVerticais(int codigoEmpresa);
        IEnumerable<ConfiguracaoAplicacaoVertical> CarregarConfigAplicacoes(int codigoEmpresa);
        /// <summary>
        /// Returns a nullable code, so callers must handle an application that has no code for the
        /// given mnemonic.
        /// </summary>
        int? CarregarCodigoAplicacao(int codigoEmpresa, MnemonicosAplicacoes app);
        AplicacaoConfig CarregarConfiguracaoEdicao(int codigoConfiguracao);
        IEnumerable<HistoricoConfiguracao> CarregarHistorico(int codigoConfiguracao);
        /// <summary>
        /// Together with LimparFiltro and AplicarFiltro, this forms a filter cache kept per user
        /// code. The two bool methods report their outcome by return value.
        /// </summary>
        ObjetoFiltro CarregarFiltroCache(int codigoUsuario);
        bool LimparFiltro(int codigoUsuario);
        bool AplicarFiltro(ObjetoFiltro filtro, int codigoUsuario);
    }
}
