/*
 * Background and font colours for one platform code, linked to a template config and a panel code.
 */
namespace Dominio.Terminais.ObjetoValor.PainelFinal
{
    public class ConfiguracaoPlataforma
    {

        public int Codigo { get; set; }

        public int CodigoTemplateConfig { get; set; }

        public string CodigoPlatafoma { get; set; }

        public string CorFundo { get; set; }

        public string CorFonte { get; set; }
        
        public string CodigoPainel { get; set; }
    }
}
