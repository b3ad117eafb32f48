/*
 * Company branding for a template: logo bytes with their file name, an image URL, and two flags,
 * tied to a panel by a string code.
 */
namespace Dominio.Terminais.ObjetoValor.PainelFinal
{
    public class ConfiguracaoEmpresa
    {
        public int Codigo { get; set; }
        public int CodigoTemplateConfig { get; set; }
        public byte[] Logotipo { get; set; }
        public string NomeArquivo { get; set; }
        public string CodigoPainel {get; set; }
        public bool ExibeImagemEmpresa { get; set; }
        public bool EstadoImg { get; set; }
        public string UrlImagemEmpresa { get; set; }
    }
}
