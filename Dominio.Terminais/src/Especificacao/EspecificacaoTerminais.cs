/*
 * Builds reusable query filters: each static method captures its arguments in a lambda predicate
 * and wraps it in an EspecificacaoDireta for one entity type. Most of these filters also leave out
 * soft-deleted rows, but the deleted flag is tested in two ways. For enum-like flags the code
 * casts to int and compares with 0. For string flags it compares with "F", and tests "T" for
 * active. A few filters skip that check, so read each predicate before reusing one in place of
 * another. Nothing here runs a query; callers hand the returned specification to whatever
 * evaluates it.
 */
using Contexto.Terminais.Entidades;
using Dominio.Geral.Especificacoes;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Terminais.Especificacao
{
    public class EspecificacaoTerminais
    {
        public static IEspecificacao<DispositivosTerminal> CarregarDispositivosPorCodigo(int codigoDispositivo)
        {
            // A device matches only when its code is equal and its Apagado flag casts to 0. A
            // deleted device with the same code is left out, unlike CarregarDispositivoPorCodigo
            // further down, which ignores the flag.
            return new EspecificacaoDireta<DispositivosTerminal>(d => d.Codigo == codigoDispositivo && (int)d.Apagado == 0);
        }

        public static IEspecificacao<DispositivosTerminal> CarregarDispositivosPorEmpresa(int codigoEmpresa)
        {
            // Returns every non-deleted device of the company. There is no paging or limit.
            return new EspecificacaoDireta<DispositivosTerminal>(d => d.CodigoEmpresa == codigoEmpresa && (int)d.Apagado == 0);
        }

        public static IEspecificacao<DispositivosTerminal> CarregarDispositivosPorEmpresaECodigo(int codigoEmpresa, int codigoDispositivo)
        {
            // The company and device conditions are combined, so a device code that belongs to
            // another company matches nothing.
            return new EspecificacaoDireta<DispositivosTerminal>(d => d.CodigoEmpresa == codigoEmpresa && d.Codigo == codigoDispositivo && (int)d.Apagado == 0);
        }

        public static IEspecificacao<Template> CarregarTemplatesPorEmpresa(int codigoEmpresa)
        {
            // Filters on company alone. Templates carry no deleted-flag check here.
            return new EspecificacaoDireta<Template>(d => d.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<Contexto.Terminais.Entidades.TabelasVerticais.TabelaVerticalRepositorio> CarregarCodigosPorEmpresaTabelaVertical(int codigoTabela, int codigoCampoChave)
        {
            // Narrows vertical-table rows to one table and one key field. Only rows whose string
            // Apagado flag equals "F" count.
            return new EspecificacaoDireta<Contexto.Terminais.Entidades.TabelasVerticais.TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && s.CodigoCampo == codigoCampoChave);
        }

        public static IEspecificacao<Contexto.Terminais.Entidades.TabelasVerticais.TabelaVerticalRepositorio> CarregarDescricaoPorEmpresaTabelaVertical(int codigoTabela, int[] codigoCampoRetorno)
        {
            // Matches rows whose field code appears in the array. An empty array therefore matches
            // no rows at all.
            return new EspecificacaoDireta<Contexto.Terminais.Entidades.TabelasVerticais.TabelaVerticalRepositorio>(s => s.Apagado.Equals("F") && s.CodigoTabela == codigoTabela && codigoCampoRetorno.Contains(s.CodigoCampo));
        }

        public static IEspecificacao<TemplateConfig> CarregarTemplateConfigPorCodigoConfig(int codigoTemplateConfig)
        {
            // Looks a configuration up by its own code, with no check for deleted or custom
            // configurations.
            return new EspecificacaoDireta<TemplateConfig>(s => s.Codigo == codigoTemplateConfig);
        }

        public static IEspecificacao<TemplateConfigPlataforma> CarregarTemplateConfigPlataformaPorCodigoConfig(int codigoTemplateConfig)
        {
            // Selects platform entries by their parent configuration code, not by their own code.
            return new EspecificacaoDireta<TemplateConfigPlataforma>(s => s.CodigoTemplateConfig == codigoTemplateConfig);
        }

        public static IEspecificacao<PainelDispositivos> CarregarPainelPorCodigoDispositivo(int codigoDispositivo)
        {
            // Finds panel-device links through the device side.
            // CarregarPainelDispositivoPorCodigoPainel below searches the same type through the
            // panel side.
            return new EspecificacaoDireta<PainelDispositivos>(s => s.CodigoDispositivo == codigoDispositivo);
        }

        public static IEspecificacao<Paineis> CarregarPainelPorCodigo(int codigoPainel)
        {
            // A panel matches only when its code is equal and its Apagado flag casts to 0.
            return new EspecificacaoDireta<Paineis>(s => s.Codigo == codigoPainel && (int)s.Apagado == 0);
        }

        /// <summary>
        /// Declared internal, so only code in this assembly can build this filter.
        /// </summary>
        internal static IEspecificacao<TemplateConfigVisualizacao> CarregarTemplateConfigVisualizacaoPorCodigoConfig(int codigoTemplateConfig)
        {
            return new EspecificacaoDireta<TemplateConfigVisualizacao>(s => s.CodigoTemplateConfig == codigoTemplateConfig);
        }

        public static IEspecificacao<PainelTemplate> CarregarTemplatePainelPorCodigoPainel(int codigoPainel)
        {
            // Uses the same predicate as CarregarConfiguracaoTemplate, so the two methods return
            // equivalent filters.
            return new EspecificacaoDireta<PainelTemplate>(s => s.CodigoPainel == codigoPainel);
        }

        public static IEspecificacao<PainelLinha> CarregarPainelLinhasPorCodigoPainel(int codigoPainel)
        {
            return new EspecificacaoDireta<PainelLinha>(s => s.CodigoPainel == codigoPainel);
        }

        public static IEspecificacao<TemplateConfig> CarregarTemplateConfigPadraoDoTemplate(int codigoTemplate)
        {
            // Only configurations whose Customizado flag casts to 0 match. This picks the
            // non-customized configuration of a template, and the filter does not limit the result
            // to one row.
            return new EspecificacaoDireta<TemplateConfig>(s => s.CodigoTemplate == codigoTemplate && (int)s.Customizado == 0);
        }

        public static IEspecificacao<TemplateConfigRodape> CarregarTemplateConfigRodaPePorCodigoConfig(int codigoTemplateConfig)
        {
            return new EspecificacaoDireta<TemplateConfigRodape>(s => s.CodigoTemplateConfig == codigoTemplateConfig);
        }

        public static IEspecificacao<PainelDispositivos> CarregarPainelDispositivoPorCodigoPainel(int codigoPainel)
        {
            return new EspecificacaoDireta<PainelDispositivos>(s => s.CodigoPainel == codigoPainel);
        }

        public static IEspecificacao<Linha> CarregarLinhasAtivaNaoApagado()
        {
            // The flags are plain strings, so a line matches only when Ativo is exactly "T" and
            // Apagado is exactly "F".
            return new EspecificacaoDireta<Linha>(s => s.Ativo == "T" && s.Apagado == "F");
        }

        public static IEspecificacao<LinhaEnlace> CarregarLinhasEnlacesAtivosNaoAPagados()
        {
            // Applies the same "T"/"F" rule to links, with no other condition.
            return new EspecificacaoDireta<LinhaEnlace>(s => s.Ativo == "T" && s.Apagado == "F");
        }

        public static IEspecificacao<TabVerRepLinhas> CarregarTabVertRepLinhasNaoApagado()
        {
            // Keeps every row whose Apagado equals "F". No table or field is narrowed.
            return new EspecificacaoDireta<TabVerRepLinhas>(s => s.Apagado == "F");
        }

        public static IEspecificacao<Contexto.Terminais.Entidades.TabelasVerticais.TabelaVerticalRepositorio> CarregarTabelasVerticaisNaoApagado()
        {
            return new EspecificacaoDireta<Contexto.Terminais.Entidades.TabelasVerticais.TabelaVerticalRepositorio>(s => s.Apagado == "F");
        }

        public static IEspecificacao<PainelTemplate> CarregarConfiguracaoTemplate(int codigoPainel)
        {
            return new EspecificacaoDireta<PainelTemplate>(s => s.CodigoPainel == codigoPainel);
        }

        public static IEspecificacao<PainelTemplate> CarregarConfiguracaoTemplatePaineis(List<int> codigoPainel)
        {
            // Matches templates whose panel code is in the list. An empty list matches nothing.
            return new EspecificacaoDireta<PainelTemplate>(s => codigoPainel.Contains(s.CodigoPainel));
        }

        public static IEspecificacao<PainelTemplate> CarregarPainelTemplatePorCodigoConfig(int codigo)
        {
            // Selects panel templates through the configuration they point to, not through the
            // panel.
            return new EspecificacaoDireta<PainelTemplate>(s => s.CodigoTemplateConfig == codigo);
        }

        public static IEspecificacao<TemplateConfigColunas> CarregarTemplateConfigColunasPorCodigoConfig(int codigoTemplateConfig)
        {
            return new EspecificacaoDireta<TemplateConfigColunas>(s => s.CodigoTemplateConfig == codigoTemplateConfig);
        }

        public static IEspecificacao<TipoVeiculo> CarregarTipoVeiculoPorCodigo(int codigoTipoVeiculo, int codigoEmpresa)
        {
            // Requires the vehicle type to belong to the given company. The overload below drops
            // that condition.
            return new EspecificacaoDireta<TipoVeiculo>(s => s.Codigo == codigoTipoVeiculo && s.CodigoEmpresa == codigoEmpresa);
        }

        public static IEspecificacao<TipoVeiculo> CarregarTipoVeiculoPorCodigo(int codigoTipoVeiculo)
        {
            // Matches on code alone, so a code shared by several companies yields several rows.
            return new EspecificacaoDireta<TipoVeiculo>(s => s.Codigo == codigoTipoVeiculo);
        }

        public static IEspecificacao<TipoVeiculo> CarregarTipoVeiculoPorCodigoEmpresaPlanejamento(int codigoTipoVeiculo, int codigoEmpresa)
        {
            // Compares the argument with the related Empresa's CodigoEmpresaPlanejamento rather
            // than the vehicle type's own CodigoEmpresa. Evaluating it needs that navigation
            // loaded or translatable.
            return new EspecificacaoDireta<TipoVeiculo>(s => s.Codigo == codigoTipoVeiculo && s.Empresa.CodigoEmpresaPlanejamento == codigoEmpresa);
        }

        public static IEspecificacao<DispositivosTerminal> CarregarDispositivoPorCodigo(int codigoDispositivo)
        {
            // No Apagado check, so deleted devices also match.
            return new EspecificacaoDireta<DispositivosTerminal>(s => s.Codigo == codigoDispositivo);
        }

        public static IEspecificacao<LinhaEnlace> CarregarLinhasPlataformas()
        {
            // Accepts every link with a positive code, whatever its Ativo and Apagado flags.
            return new EspecificacaoDireta<LinhaEnlace>(l => l.Codigo > 0);
        }

        public static IEspecificacao<PainelTemplate> CarregarPainelTemplatePorCodigoPainel(int codigoPainel)
        {
            // The comparison is !=, so the filter returns the templates of every other panel and
            // excludes the given one.
            return new EspecificacaoDireta<PainelTemplate>(l => l.CodigoPainel != codigoPainel);
        }

        static public IEspecificacao<Paineis> CarregarTodosPaineis()
        {
            // Returns all panels whose Apagado casts to 0, with no other condition.
            return new EspecificacaoDireta<Paineis>(l => (int)l.Apagado == 0);
        }

        public static IEspecificacao<LinhaEnlace> CarregarLinhaEnlace(int cdGrupoEnlaceAtual, int cdGrupoProximoEnlace, int? codigoLinha)
        {
            // Takes the same three values that GetChavePlataformaDistancia turns into a cache key.
            // codigoLinha is a nullable int compared directly with the link's CodigoLinha.
            return new EspecificacaoDireta<LinhaEnlace>(l => l.Apagado == "F" && l.Ativo == "T" && l.CodigoGrupoEntidadeIni == cdGrupoEnlaceAtual && l.CodigoGrupoEntidadeFim == cdGrupoProximoEnlace && l.CodigoLinha == codigoLinha);
        }

        public static IEspecificacao<Contexto.Terminais.Entidades.TebelasConfiguracao.ConfiguracaoAppTabelaCampo> CarregarCodigoCampoMnemonico(string campoRetorno, int codigoTabela)
        {
            // Matches a field by its Identificador string through Equals, then checks the owning
            // table's CodigoTabelaVertical through the ConfiguracaoAppTabela navigation.
            return new EspecificacaoDireta<Contexto.Terminais.Entidades.TebelasConfiguracao.ConfiguracaoAppTabelaCampo>(c => c.Identificador.Equals(campoRetorno) && c.ConfiguracaoAppTabela.CodigoTabelaVertical == codigoTabela);
        }

        public static IEspecificacao<Empresa> CarregarEmpresaPorCodigo(int codigoEmpresa)
        {
            // Plain integer equality on the company code.
            return new EspecificacaoDireta<Empresa>(c => c.Codigo.Equals(codigoEmpresa));
        }
    }
}
