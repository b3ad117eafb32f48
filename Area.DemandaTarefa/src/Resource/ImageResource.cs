/*
 * Looks up image strings by key in one static resource set created for the DemandaTarefa area.
 */
using Dominio.Comum.Resource;
using InfraEstrutura.Resources;

namespace Area.DemandaTarefa.Resource
{
    public static class ImageResource
    {
        private static AreaResourceImagens Resource = new AreaResourceImagens(AreaName.DemandaTarefa);

        public static string GetImg(string img)
        {
            return Resource.GetString(img);
        }
    }
}
