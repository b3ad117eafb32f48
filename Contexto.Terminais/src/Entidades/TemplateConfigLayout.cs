/*
 * Layout of a panel under one template configuration, split into header, grid and footer sections.
 * Each section has string fields named for backgrounds and colors and float fields that follow
 * them.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Terminais.Entidades
{
    public class TemplateConfigLayout
    {        
        public int Codigo { get; set; }        
        
        public int CodigoTemplateConfig { get; set; }        
        public string CabecalhoBackground { get; set; }        
        public string CabecalhoCorFonte { get; set; }        
        public string CabecalhoCorNumPagina { get; set; }
        /// <summary>
        /// Each section ends with two floats: header title/clock and paginator, grid rows and
        /// column title, and footer line/platform and time.
        /// </summary>
        public float CabecalhoTituloPainelRelogio { get; set; }

        public float CabecalhoPaginador { get; set; }

        /// <summary>
        /// Grid strings cover the column header, the main and secondary fonts, and two row entries,
        /// Linha1 and Linha2.
        /// </summary>
        public string GridBackgroundColunas { get; set; }
        public string GridCorTituloColunas { get; set; }        
        public string GridCorFontePrincipal { get; set; }
        public string GridCorFonteSecundaria { get; set; }        
        public string GridCorLinha1 { get; set; }
        public string GridCorLinha2 { get; set; }

        public float GridLinhas { get; set; }

        public float GridTituloColuna { get; set; }

        public string RodapeBackground { get; set; }
        public string RodapeCorFontePrincipal { get; set; }
        public string RodapeCorFonteSecundaria { get; set; }
        public float RodapeLinhaPlataforma { get; set; }

        public float RodapeHorario { get; set; }

        public virtual TemplateConfig TemplateConfig { get; set; }
        /// <summary>
        /// Unmapped, so the panel code is set in code and never stored with the layout.
        /// </summary>
        [NotMapped]
        public string CodigoPainel { get; set; }        
    }
}
