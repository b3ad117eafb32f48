/*
 * Returns image resource strings for the Terminais area by looking up each key in one shared
 * resource object.
 */
using InfraEstrutura.Resources;

namespace Area.Terminais.Resource
{
    public static class ImageResource
    {
        private static readonly AreaResourceImagens Resource = new AreaResourceImagens(AreaName.Terminais);
        public static string GetImg(string img)
        {
            return Resource.GetString(img);
        }
    }
}
