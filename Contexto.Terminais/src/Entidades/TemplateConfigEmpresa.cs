/*
 * Company logo settings for a template configuration, with stored image bytes and a file name,
 * plus unmapped fields that are set in code.
 */
using Area.Terminais.Resource;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Terminais.Entidades
{
    public class TemplateConfigEmpresa
    {
        public int Codigo { get; set; }        
        
        public int CodigoTemplateConfig { get; set; }
        
        public byte[] Logotipo { get; set; }
        
        public string NomeArquivo { get; set; }
        
        [NotMapped]
        public bool ExibeImagemEmpresa { get; set; }
        [NotMapped]
        public string UrlImagemEmpresa
        {
            get
            {
                // The pattern with {0}{1} goes to ImageResource.GetImg unformatted here.
                // CodigoPainel is joined raw, so a value of "7" ends the path in
                // codigoPainel=7&alterou=0, and null leaves the value empty.
                return ImageResource.GetImg("{0}{1}/SourceTerminais/ImagemEmpresa?codigoPainel=" + CodigoPainel + "&alterou=0");
            }
        }

        public virtual TemplateConfig TemplateConfig { get; set; }   
        
        [NotMapped]
        public string CodigoPainel { get; set; }
    }
}
