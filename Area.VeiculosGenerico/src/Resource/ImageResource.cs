/*
 * Resolves image names to paths through one resource reader for the VeiculosGenerico area, shared
 * by every caller.
 */
using InfraEstrutura.Resources;
using System;
using System.Web;

namespace Area.VeiculosGenerico.Resource
{
    public static class ImageResource
    {
        static AreaResourceImagens Resource = new AreaResourceImagens(AreaName.VeiculosGenerico);

        /// <summary>
        /// Extension method, so image keys are written as key.GetImg() across the area's models.
        /// </summary>
        public static String GetImg(this String img)
        {
            return Resource.GetString(img);
        }
    }
}
