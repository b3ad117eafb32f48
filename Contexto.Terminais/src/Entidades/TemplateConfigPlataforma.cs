/*
 * Gives one platform code, under a template configuration, its own background and font color
 * strings.
 */
namespace Contexto.Terminais.Entidades
{
    public class TemplateConfigPlataforma
    {        
        public int Codigo { get; set; }        
        
        public int CodigoTemplateConfig { get; set; }
        public string CodigoPlatafoma { get; set; }       
        public string CorFundo { get; set; }        
        public string CorFonte { get; set; }        
        
        public virtual TemplateConfig TemplateConfig { get; set; }
    }
}
