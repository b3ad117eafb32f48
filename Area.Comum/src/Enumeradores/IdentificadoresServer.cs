/*
 * Two enums give numeric ids to screen modules and tools, each carrying a DescriptionAttribute
 * whose text serves as its string key. Later members are aliases that reuse an earlier member's
 * numeric value, so they compare equal to it and give no new id. Every alias repeats its target's
 * description. A lookup of the description by value therefore returns the same text whichever of
 * the shared names the runtime picks.
 */
using System.ComponentModel;

namespace Area.Comum.Enumeradores
{
    /// <summary>
    /// Values 1 to 8 are distinct; the remaining four members reuse 7, 1, 2 and 2.
    /// </summary>
    public enum IdentificadoresModulos
    {
        [Description("GridVeiculosViewModel")]
        GridVeiculosViewModel = 1,
        [Description("GridVeiculoDetalhesViewModel")]
        GridVeiculoDetalhesViewModel = 2,
        [Description("EstatisticasViewModel")]
        EstatisticasViewModel = 3,
        [Description("ListaAplicativosUsuarioViewModel")]
        ListaAplicativosUsuarioViewModel = 4,    
        [Description("ListaUsuariosViewModel")]
        ListaUsuariosViewModel = 5,
        [Description("ListaAplicativosDalnoliaViewModel")]
        ListaAplicativosDalnoliaViewModel = 6,
        [Description("GridSetoresShapeViewModel")]
        GridSetoresShapeViewModel = 7,
        /// <summary>
        /// The description text here differs from the member name, so code keyed on the description
        /// must use "MapasViewModel".
        /// </summary>
        [Description("MapasViewModel")]
        OpcoesMapa = 8,
        /// <summary>
        /// Since these aliases share values, Enum.ToString on 2 may yield
        /// GridVeiculoDetalhesViewModel, Alarmes or DetalheVeiculos, and the runtime does not
        /// guarantee which.
        /// </summary>
        [Description("GridSetoresShapeViewModel")]
        Detalhes = GridSetoresShapeViewModel,
        [Description("GridVeiculosViewModel")]
        Veiculos = GridVeiculosViewModel,
        [Description("GridVeiculoDetalhesViewModel")]
        Alarmes = GridVeiculoDetalhesViewModel,
        [Description("GridVeiculoDetalhesViewModel")]
        DetalheVeiculos = GridVeiculoDetalhesViewModel,
    }

    /// <summary>
    /// Values 1 to 21 are distinct and end in ControlePassagem, and the last three members are
    /// aliases of 21, 7 and 21.
    /// </summary>
    public enum IdentificadoresFerramentas
    {
        [Description("FerramentaLinhasVeiculos")]
        FerramentaLinhasVeiculos = 1,
        [Description("FerramentaHistorico")]
        FerramentaHistorico = 2,
        /// <summary>
        /// The description drops "Opcoes" from the member name.
        /// </summary>
        [Description("FerramentaVisualizacao")]
        FerramentaOpcoesVisualizacao = 3,
        [Description("FerramentaPosicionamento")]
        FerramentaPosicionamento = 4,
        [Description("FerramentaLocalizacao")]
        FerramentaLocalizacao = 5,
        [Description("FerramentaUltimasPosicoes")]
        FerramentaUltimasPosicoes = 6,
        [Description("ConfiguracoesVeiculos")]
        ConfiguracoesVeiculos = 7,
        [Description("ConfiguracoesOperacoesVeiculos")]
        ConfiguracoesOperacoesVeiculos = 8,
        [Description("FerramentaColunasVisiveis")]
        FerramentaColunasVisiveis = 9,
        [Description("FerramentaCadastroEdicaoAplicativo")]
        FerramentaCadastroEdicaoAplicativo = 10,
        [Description("FerramentaCadastroEdicaoUsuario")]
        FerramentaCadastroEdicaoUsuario = 11,
        [Description("FerramentaAplicativoPasta")]
        FerramentaAplicativoPasta = 12,
        [Description("FerramentaAlterarSenha")]
        FerramentaAlterarSenha = 13,
        /// <summary>
        /// This member's description is a view model name, while most others are tool names.
        /// </summary>
        [Description("LoginAutenticadorViewModel")]
        LoginAutenticadorViewModel = 14,
        [Description("FerramentaConfiguracoes")]
        FerramentaConfiguracoes = 15,
        [Description("FerramentaAdicionarForma")]
        FerramentaAdicionarForma = 16,
        [Description("FerramentaImportarForma")]
        FerramentaImportarForma = 17,
        [Description("FerramentaHistoricoForma")]
        FerramentaHistoricoForma = 18,
        [Description("FerramentaFiltrarForma")]
        FerramentaFiltrarForma = 19,
        [Description("FerramentaLegenda")]
        FerramentaLegenda = 20,
        [Description("ControlePassagem")]
        ControlePassagem = 21,
        /// <summary>
        /// ControlePassagens and VeiculosControlePassagem both equal 21, so a switch cannot carry
        /// separate cases for them and ControlePassagem.
        /// </summary>
        [Description("ControlePassagem")]
        ControlePassagens = ControlePassagem,
        [Description("ConfiguracoesVeiculos")]
        VeiculosConfigFerramenta = ConfiguracoesVeiculos,
        [Description("ControlePassagem")]
        VeiculosControlePassagem = ControlePassagem,
    }
}
