/*
 * Looks up image strings by key through one static AreaResourceImagens bound to the SetoresShape
 * area, created when the class is first used.
 */
using InfraEstrutura.Resources;
using System.Web;

namespace Area.SetoresShape.Resource
{
    public static class ImageResource
    { 
        private static AreaResourceImagens Resource = new AreaResourceImagens(AreaName.SetoresShape);

       

        public static string GetImg(string img)
        {
            return Resource.GetString(img);
        }
    }
}
