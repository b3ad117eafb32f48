/*
 * Looks up EditorRD image strings by key through a single static AreaResourceImagens instance
 * shared by all callers.
 */
using InfraEstrutura.Resources;

namespace Area.EditorRD.Resource
{
    public static class ImageResource
    {
        private static AreaResourceImagens Resource = new AreaResourceImagens(AreaName.EditorRD);

        public static string GetImg(string img)
        {
            return Resource.GetString(img);
        }
    }
}
