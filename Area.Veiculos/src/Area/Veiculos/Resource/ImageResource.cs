/*
 * Resolves an image resource key to its string through one shared resource reader for the Veiculos
 * area.
 */
using System.Text;
using InfraEstrutura.Resources;

namespace Area.Veiculos.Resource
{
    public static class ImageResource
    {
        static AreaResourceImagens Resource = new AreaResourceImagens(InfraEstrutura.Resources.AreaName.Veiculos);

        public static string GetImg(this string img)
        {
            return Resource.GetString(img);
        }    
    }
}
