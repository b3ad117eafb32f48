/*
 * Looks up image strings by key through one shared AreaResourceImagens instance built for the
 * Controle area.
 */
using InfraEstrutura.Resources;
using System.Web;

namespace Area.Controle.Resource
{
    public class ImageResource
    {
        private static AreaResourceImagens Resource = new AreaResourceImagens(AreaName.Controle);
        public static string GetImg(string img)
        {
            return Resource.GetString(img);
        }
    }
}
