/*
 * Visual layout settings for a template, grouped into header, grid and footer regions. Colours are
 * held as strings and sizes as floats, and no colour format or size unit is enforced here.
 */
namespace Dominio.Terminais.ObjetoValor.PainelFinal
{
    public class ConfiguracaoLayout
    {
        public int Codigo { get; set; }
        public int CodigoTemplateConfig { get; set; }
        /// <summary>
        /// CodigoPainel is an int here, unlike the string CodigoPainel of the other Configuracao
        /// classes, so converting between them needs a parse.
        /// </summary>
        public int CodigoPainel { get; set; }

        #region Cabecalho
        public string CabecalhoBackground { get; set; }
        public string CabecalhoCorFonte { get; set; }
        public string CabecalhoCorNumPagina { get; set; }
        public float CabecalhoTituloPainelRelogio { get; set; }
        public float CabecalhoPaginador { get; set; }
        #endregion

        #region Grid
        public string GridBackgroundColunas { get; set; }
        public string GridCorTituloColunas { get; set; }
        public string GridCorFontePrincipal { get; set; }
        public string GridCorFonteSecundaria { get; set; }
        /// <summary>
        /// Two row colours are kept, GridCorLinha1 and GridCorLinha2, as separate settable strings.
        /// </summary>
        public string GridCorLinha1 { get; set; }
        public string GridCorLinha2 { get; set; }
        public float GridLinhas { get; set; }
        public float GridTituloColuna { get; set; }
        #endregion

        #region Rodapé
        public string RodapeBackground { get; set; }
        public string RodapeCorFontePrincipal { get; set; }
        public string RodapeCorFonteSecundaria { get; set; }
        public float RodapeLinhaPlataforma { get; set; }
        public float RodapeHorario { get; set; }
        #endregion
    }
}
