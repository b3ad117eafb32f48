/*
 * Resolves image keys for the CadastroFormas area through one static AreaResourceImagens; the
 * Ferramenta classes use it for their Icone values.
 */
using InfraEstrutura.Resources;
using System.Text;

namespace Area.CadastroFormas.Resource
{
    public static class ImageResource
    {
        static AreaResourceImagens Resource = new AreaResourceImagens(AreaName.CadastroFormas);


        public static string GetImg(string img)
        {
            return Resource.GetString(img); 
        }
        
    }
}
