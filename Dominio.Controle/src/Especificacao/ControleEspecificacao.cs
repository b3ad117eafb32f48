/*
 * Builds query filters as EspecificacaoDireta predicates over entity types, one static factory per
 * lookup, so callers ask for rows by company, application, table, link or code without writing
 * lambdas themselves. Many filters keep only rows not flagged as deleted; the flag is the string
 * "F" for most entities and the number 0 for messages and alerts. List parameters are tested with
 * Contains on the captured collection, so an empty list matches nothing, except in
 * CarregarOperacoes, where the list excludes rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Contexto.Controle.Entidades.TabelasVerticais;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle;
using Dominio.Controle.ObjetoValor;
using Dominio.Geral.Especificacoes;
using Contexto.Controle.Entidades;

namespace Dominio.Controle.Especificacao
{
    public class ControleEspecificacao
    {
        /// <summary>
        /// Exact match on the configuration's own Codigo, with no deletion check.
        /// </summary>
        public static IEspecificacao<ConfiguracaoApp> CarregarAplicacaoPorCodigo(int codigoApp)
        {
            return new EspecificacaoDireta<ConfiguracaoApp>(s => s.Codigo == codigoApp);
        }

        /// <summary>
        /// Every application configuration of the company, deleted or not, since Apagado is not
        /// checked.
        /// </summary>
        public static IEspecificacao<ConfiguracaoApp> CarregarAplicacoesPorEmpresa(int codigoEmpresa) => new EspecificacaoDireta<ConfiguracaoApp>(s => s.CodigoEmpresa == codigoEmpresa);

        public static IEspecificacao<TabelaVertical> CarregarEntidadePorEmpresa(int codigoEmpresa)
        {
            // Active vertical tables of the company; a flag that is not exactly "F", for instance
            // "F " with a trailing space, leaves the row out.
            return new EspecificacaoDireta<TabelaVertical>(s => s.CodigoEmpresa == codigoEmpresa && s.Apagado == "F");
        }

        /// <summary>
        /// Links not marked deleted whose parent and child tables are of the company and not deleted.
        /// </summary>
        public static IEspecificacao<VinculacaoTabela> CarregarVinculacoesPorEmpresa(int codigoEmpresa)
        {
            // The child table's company is not compared, so a link to another company's active
            // table still passes.
            return new EspecificacaoDireta<VinculacaoTabela>(s => s.Apagado == "F" && s.TabelaVerticalPai.CodigoEmpresa == codigoEmpresa && s.TabelaVerticalPai.Apagado == "F" && s.TabelaVerticalFilho.Apagado == "F");
        }

        public static IEspecificacao<TabelaVerticalCampo> CarregarCamposPorCodigoTabela(int codigoTabela)
        {
            // Active fields of one table, matched by the table code each field refers to.
            return new EspecificacaoDireta<TabelaVerticalCampo>(s => s.CodigoTabela == codigoTabela && s.Apagado == "F");
        }

        public static IEspecificacao<ConfiguracaoAppTabela> CarregarAlicaocaoPorConfigAppTabela(int codigoConfigAppTabela)
        {
            return new EspecificacaoDireta<ConfiguracaoAppTabela>(s => s.Codigo == codigoConfigAppTabela);
        }

        /// <summary>
        /// Selects fields by their own codes rather than by table; listed codes of deleted fields
        /// are still dropped.
        /// </summary>
        public static IEspecificacao<TabelaVerticalCampo> CarregarCamposPorCodigoCampos(IEnumerable<int> enumerable)
        {
            return new EspecificacaoDireta<TabelaVerticalCampo>(s => enumerable.Contains(s.Codigo) && s.Apagado == "F");
        }

        public static IEspecificacao<VinculacaoTabela> CarregarVinculacaoTebelaPorCodigo(int codigoVinculacaoTabela)
        {
            return new EspecificacaoDireta<VinculacaoTabela>(s => s.Codigo == codigoVinculacaoTabela);
        }

        /// <summary>
        /// Overload for several tables; unlike the int version it keeps deleted fields.
        /// </summary>
        public static IEspecificacao<TabelaVerticalCampo> CarregarCamposPorCodigoTabela(List<int> codigoTabela)
        {
            return new EspecificacaoDireta<TabelaVerticalCampo>(s => codigoTabela.Contains(s.CodigoTabela));
        }

        /// <summary>
        /// Overload for several links, matched on their own codes, deleted ones included.
        /// </summary>
        public static IEspecificacao<VinculacaoTabela> CarregarVinculacaoTebelaPorCodigo(List<int> codigoVinculacaoTabela)
        {
            return new EspecificacaoDireta<VinculacaoTabela>(s => codigoVinculacaoTabela.Contains(s.Codigo));
        }

        /// <summary>
        /// The type is written out in full because Contexto.Controle.Entidades.TabelasConfiguracao
        /// is not among the usings above, which import TebelasConfiguracao instead.
        /// </summary>
        public static IEspecificacao<Contexto.Controle.Entidades.TabelasConfiguracao.ConfiguracaoAppScript> CarregarScriptsPorCodigoApp(int codigoApp)
        {
            return new EspecificacaoDireta<Contexto.Controle.Entidades.TabelasConfiguracao.ConfiguracaoAppScript>(s => s.CodigoConfiguracaoApp == codigoApp);
        }


        /// <summary>
        /// Whatever its name, the parameter is compared with CodigoConfiguracaoApp, so an
        /// application code yields all of that application's table settings.
        /// </summary>
        public static IEspecificacao<ConfiguracaoAppTabela> CarregarTabelasVerticaisPorAppTabela(int codigoConfigAppTabela)
        {
            return new EspecificacaoDireta<ConfiguracaoAppTabela>(s => s.CodigoConfiguracaoApp == codigoConfigAppTabela);
        }

        /// <summary>
        /// Field settings of one ConfiguracaoAppTabela, matched by that row's code, not by the
        /// vertical table code.
        /// </summary>
        public static IEspecificacao<ConfiguracaoAppTabelaCampo> CarregarCamposPorTabela(int codigoTabela)
        {
            return new EspecificacaoDireta<ConfiguracaoAppTabelaCampo>(s => s.CodigoConfiguracaoAppTabela == codigoTabela);
        }

        public static IEspecificacao<ConfiguracaoAppVinculacao> CarregarConfiguracaoVinculacaoPorAplicacao(int codigoApp)
        {
            return new EspecificacaoDireta<ConfiguracaoAppVinculacao>(s => s.CodigoConfiguracaoApp == codigoApp);
        }

        public static IEspecificacao<ConfiguracaoAppVinculacaoCampo> CarregarCamposPorVinculacao(int codigoVinculacao)
        {
            return new EspecificacaoDireta<ConfiguracaoAppVinculacaoCampo>(a => a.CodigoConfiguracaoAppVinculacao == codigoVinculacao);
        }

        public static IEspecificacao<ConfiguracaoAppVinculacao> CarregarAlicaocaoPorConfigAppVinculacao(int codigoConfigAppVinculacao)
        {
            return new EspecificacaoDireta<ConfiguracaoAppVinculacao>(s => s.Codigo == codigoConfigAppVinculacao);
        }

        /// <summary>
        /// The table setting of one vertical table inside one application; both codes must match.
        /// </summary>
        public static IEspecificacao<ConfiguracaoAppTabela> CarregarAlicaocaoPorConfigAppTabelaVertical(int codigoTabela, int codigoAplicacao)
        {
            return new EspecificacaoDireta<ConfiguracaoAppTabela>(s => s.CodigoTabelaVertical == codigoTabela && s.CodigoConfiguracaoApp == codigoAplicacao);
        }
        /// <summary>
        /// Messages carry a numeric deletion flag, so 0 here plays the part that "F" plays
        /// elsewhere.
        /// </summary>
        public static IEspecificacao<AssistenteOpMensagens> CarregarMensagensRapidas(int codigoEmpresa)
        {
            return new EspecificacaoDireta<AssistenteOpMensagens>(m => m.Apagado == 0 && m.CodigoEmpresa == codigoEmpresa);
        }

        /// <summary>
        /// Alerts use the same numeric deletion flag as messages.
        /// </summary>
        public static IEspecificacao<AssistenteOpAlertas> CarregarAlertas(int codigoEmpresa)
        {
            return new EspecificacaoDireta<AssistenteOpAlertas>(m => m.Apagado == 0 && m.CodigoEmpresa == codigoEmpresa);
        }

        /// <summary>
        /// Despite the Empresa in the name, no company is compared; only the table, the key field
        /// and the deletion flag.
        /// </summary>
        public static IEspecificacao<TabelaVerticalRepositorio> CarregarCodigosPorEmpresaTabelaCampoChave(int codigoTabela, int codigoCampoChave)
        {
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && s.CodigoCampo == codigoCampoChave);
        }

        public static IEspecificacao<TabelaVerticalRepositorio> CarregarDescricaoPorEmpresaTabelaCampoChave(int codigoTabela, int[] codigoCampoRetorno)
        {
            // Same as the key lookup but for several return fields at once, e.g.
            // codigoCampoRetorno {3, 7} keeps active rows of field 3 or field 7 in that table.
            return new EspecificacaoDireta<TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && codigoCampoRetorno.Contains(s.CodigoCampo));
        }

        public static IEspecificacao<Operacoes> CarregarOperacoes(int codigoEmpresa, List<int> opsEmUso)
        {
            // Active operations of the company not already in use: opsEmUso excludes codes, so an
            // empty list returns every active operation of the company.
            return new EspecificacaoDireta<Operacoes>(o => o.Apagado.Equals("F") && o.CodigoEmpresa == codigoEmpresa && !opsEmUso.Contains(o.Codigo));
        }

        public static IEspecificacao<Macros> CarregarMacros(int codigoOperacao)
        {
            // Active macros that belong to one operation.
            return new EspecificacaoDireta<Macros>(m => m.Apagado.Equals("F") && m.CodigoOperacao == codigoOperacao);
        }

        /// <summary>
        /// Configurations of the company not marked deleted (Apagado "F").
        /// </summary>
        public static IEspecificacao<AssistenteOpConfig> CarregarConfiguracoesPorEmpresa(int codigoEmpresa)
        {
            return new EspecificacaoDireta<AssistenteOpConfig>(c => c.Apagado.Equals("F") && c.CodigoEmpresa == codigoEmpresa);
        }

        /// <summary>
        /// Does not filter on Apagado, so a configuration still finds a macro deleted later.
        /// </summary>
        public static IEspecificacao<Macros> CarregarMacrosPorCodigos(List<int> listaCodigos)
        {
            return new EspecificacaoDireta<Macros>(m => listaCodigos.Contains(m.Codigo));
        }

        public static IEspecificacao<AssistenteOpConfigAplicacao> CarregarConfiguracaoAplicacao(int codigoConfiguracao)
        {
            // Application links of one configuration, matched on CodigoConfig.
            return 
            new EspecificacaoDireta<AssistenteOpConfigAplicacao>(a => a.CodigoConfig == codigoConfiguracao);
        }


        public static IEspecificacao<AssistenteOpConfigAppConfig> CarregarConfigAppConfig(int codigo)
        {
            // Matches on CodigoOpAssistApp, not on the row's own code.
            return new EspecificacaoDireta<AssistenteOpConfigAppConfig>(a => a.CodigoOpAssistApp == codigo);
        }

        public static IEspecificacao<MacroArvore> CarregarMacroArvore(int codigoMacro)
        {
            // Active tree nodes of one macro.
            return new EspecificacaoDireta<MacroArvore>(m => m.CodigoMacro == codigoMacro  && m.Apagado.Equals("F"));
        }

        public static IEspecificacao<MacroArvore> CarregarMacroArvoreCodigos(IEnumerable<int> listaCodigos)
        {
            // Tree nodes by their own codes, deleted ones included.
            return new EspecificacaoDireta<MacroArvore>(m => listaCodigos.Contains(m.Codigo));
        }

        public static IEspecificacao<AssistenteOpConfigMacro> CarregarConfiguracaoMacro(int codigoConfiguracao)
        {
            // Macro links of one configuration, matched on CodigoCodigoConfig.
            return new EspecificacaoDireta<AssistenteOpConfigMacro>(m => m.CodigoCodigoConfig == codigoConfiguracao);
        }
    }
}
