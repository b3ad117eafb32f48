/*
 * Declares the read-side data contract for the control domain, and callers dispose implementations
 * through IDisposable. Most loads are keyed by a company code or by a record code. Several loads
 * have a single-code form and a list-of-codes form. Alerts and quick messages are read a page at a
 * time, using take and skip counts, an order column name and a direction flag. Configuration
 * editing reads the current configuration through CarregarConfiguracaoEdicao and its change
 * history through CarregarHistorico, both keyed by the configuration code.
 */
using Contexto.Controle.Entidades;
using Contexto.Controle.Entidades.TabelasVerticais;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Enumeradores;
using Dominio.Controle.ObjetoValor;
using Dominio.Controle.ObjetoValor.TabelasVerticais;
using System;
using System.Collections.Generic;
namespace Dominio.Controle.Contratos.Dados
{
    public interface IControleConsultaServicoDados : IDisposable
    {


        IEnumerable<ConfiguracaoApp> CarregarAplicacoes(int codigoEmpresa);


        IEnumerable<TabelaVertical> CarregarEntidades(int codigoEmpresa);


        IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVertical(int codigoTabela);


        IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabela(int codigoConfigAppTabela);


        VinculacaoTabela CarregarVinculacaoTabela(int codigoVinculacaoTabela);


        /// <summary>
        /// List overload of the single-code lookup above, returning every matching link instead of
        /// one.
        /// </summary>
        IEnumerable<VinculacaoTabela> CarregarVinculacaoTabela(List<int> codigoVinculacaoTabela);


        IEnumerable<VinculacaoTabela> CarregarVinculacoes(int codigoEmpresa);


        IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVertical(List<int> codigoTabela);


        IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppVinculacao(int codigoConfigAppVinculacao);


        IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabelaVertical(int codigoTabela, int codigoAplicacao);


        /// <summary>
        /// Paging reads skip records first and then at most take records, ordered by the column
        /// named in typeOrder, ascending when orderAsc is true.
        /// </summary>
        MensagensRapidas CarregarMensagensRapidas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa);


        Alertas CarregarAlertas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa);


        AssistenteOpMensagens CarregarMensagemPorCodigo(int codigo);


        Alerta CarregarAlertaPorCodigo(int codigo);

        Configuracoes CarregarConfiguracoes(int codigoEmpresa);


        /// <summary>
        /// The operation code is nullable, so callers may omit it.
        /// </summary>
        IEnumerable<ItemCombobox> CarregarOperacoes(int codigoEmpresa, int? codigoOperacao);


        IEnumerable<ItemCombobox> CarregarMacros(int codigoOperacao);


        IEnumerable<Aplicacoes> CarregarAplicacoesVerticais(int codigoEmpresa);


        IEnumerable<ConfiguracaoAplicacaoVertical> CarregarConfigAplicacoes(int codigoEmpresa);

        /// <summary>
        /// The int? result allows the lookup to return no code.
        /// </summary>
        int? CarregarCodigoAplicacao(int codigoEmpresa, MnemonicosAplicacoes app);


        AplicacaoConfig CarregarConfiguracaoEdicao(int codigoConfiguracao);


        IEnumerable<HistoricoConfiguracao> CarregarHistorico(int codigoConfiguracao);


        ListaMacros CarregarListaMacros(int codigoMacro);
    }
}
