/*
 * Looks up image strings by key through one shared AreaResourceImagens instance for the Operacao
 * area.
 */
using InfraEstrutura.Resources;

namespace Area.Operacao.Resource
{
    public static class ImageResource
    {
        static AreaResourceImagens Resource = new AreaResourceImagens(AreaName.Operacao);
        public static string GetImg(string img)
        {
            return Resource.GetString(img);
        }
    }
}
