/*
 * Links a panel to a template configuration for one shift code, with no Codigo of its own, only
 * the three codes.
 */
namespace Contexto.Terminais.Entidades
{
    public class PainelTemplate
    {
        public int CodigoPainel { get; set; }
        public int CodigoTemplateConfig { get; set; }        
        public int CodigoTurno { get; set; }
        
        public virtual Paineis Paineis { get; set; }
        public virtual TemplateConfig TemplateConfig { get; set; }
    }
}
