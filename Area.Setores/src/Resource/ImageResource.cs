/*
 * Looks up image strings by key from one AreaResourceImagens instance, created for
 * AreaName.Aplicacao when the class is first used.
 */
using InfraEstrutura.Resources;
namespace Area.Setores.Resource
{
    public static class ImageResource
    {

        private static AreaResourceImagens Resource = new AreaResourceImagens(AreaName.Aplicacao);

        public static string GetImg(string img)
        {
            return Resource.GetString(img);            
        }

    }
}
