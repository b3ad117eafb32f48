/*
 * Footer settings for a template configuration in two sections. The first is a planned-departures
 * list with a title, timing strings and TiposLogicos switches. The second holds up to three custom
 * messages, each with text, stored image bytes, a file name, an unmapped show switch and a URL
 * built from CodigoPainel.
 */
using Contexto.Terminais.Tipos;
using Area.Terminais.Resource;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Terminais.Entidades
{
    public class TemplateConfigRodape
    {        
        public int Codigo { get; set; }        
        
        public int CodigoTemplateConfig { get; set; }

        /// <summary>
        /// Section switch; the Exibir...SaidasPrevistas flags after it each cover one item of that
        /// section.
        /// </summary>
        public TiposLogicos ExibirSaidasPrevistas { get; set; }

        public string TituloSecaoSaidasPrevistas { get; set; }
        /// <summary>
        /// Times are kept as strings, so any conversion to numbers, and its failure handling,
        /// happens outside this class.
        /// </summary>
        public string TempoSaidasIntervaloSaidasPrevistas { get; set; }
        public string TempoPaginacaoSaidasPrevistas { get; set; }
        public TiposLogicos ExibirLinhaSaidasPrevistas { get; set; }
        public TiposLogicos ExibirHorarioSaidasPrevistas { get; set; }
        public TiposLogicos ExibirIconeVeiculoSaidasPrevistas { get; set; }
        public TiposLogicos ExibirIdentificadorVeiculoSaidasPrevistas { get; set; }
        public TiposLogicos ExibirPlataformaSaidasPrevistas { get; set; }
        public TiposLogicos ExibirMensagensCustomizaveis { get; set; }        
        public string TituloSecaoMensagensCustomizaveis { get; set; }
        public string TempoMensagensCustomizaveis { get; set; }
        public string MensagemUmMensagensCustomizaveis { get; set; }
        public string MensagemDoisMensagensCustomizaveis { get; set; }
        public string MensagemTresMensagensCustomizaveis { get; set; }
        /// <summary>
        /// Unmapped switch for message image one, never stored; the Dois and Tres switches follow
        /// the same rule.
        /// </summary>
        [NotMapped]
        public bool ExibeImagemUmMensagensCustomizaveis { get; set; }
        [NotMapped]
        public string UrlImagemUmMensagensCustomizaveis
        {
            get
            {
                // The three image URLs differ only in the img number, 1, 2 or 3. Each joins
                // CodigoPainel raw into the query, so a null code leaves codigoPainel= empty, and
                // the {0}{1} pattern is passed to ImageResource.GetImg unformatted here.
                return ImageResource.GetImg("{0}{1}/SourceTerminais/ImagemRodaPe?img=1&codigoPainel=" + CodigoPainel + "&alterou=0");
            }
        }
        public byte[] ImagemUmMensagensCustomizaveis { get; set; }	    
        public string NomeImagemUmMensagensCustomizaveis { get; set; }

        [NotMapped]
        public bool ExibeImagemDoisMensagensCustomizaveis { get; set; }
        [NotMapped]
        public string UrlImagemDoisMensagensCustomizaveis
        {
            get
            {
                return ImageResource.GetImg("{0}{1}/SourceTerminais/ImagemRodaPe?img=2&codigoPainel=" + CodigoPainel + "&alterou=0");
            }
        }
        public byte[] ImagemDoisMensagensCustomizaveis { get; set; }        
        public string NomeImagemDoisMensagensCustomizaveis { get; set; }

        [NotMapped]
        public bool ExibeImagemTresMensagensCustomizaveis { get; set; }
        [NotMapped]
        public string UrlImagemTresMensagensCustomizaveis
        {
            get
            {
                return ImageResource.GetImg("{0}{1}/SourceTerminais/ImagemRodaPe?img=3&codigoPainel=" + CodigoPainel + "&alterou=0");
            }
        }
        public byte[] ImagemTresMensagensCustomizaveis { get; set; }        
        public string NomeImagemTresMensagensCustomizaveis { get; set; }
        /// <summary>
        /// Unmapped and never stored; set it before reading any Url property, or the URLs carry an
        /// empty panel code.
        /// </summary>
        [NotMapped]
        public string CodigoPainel { get; set; }

        public virtual TemplateConfig TemplateConfig { get; set; }      
    }
}
