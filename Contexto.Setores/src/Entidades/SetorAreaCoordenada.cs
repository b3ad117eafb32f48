using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// One polygon vertex. Both coordinates are required integers, unlike the nullable ones
    /// elsewhere.
    /// </summary>
    [Serializable]
    public class SetorAreaCoordenada
    {
        #region Propriedades

        /// <summary>
        /// Código da coordenada
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código da área da coordenada
        /// </summary>
        public int CodigoArea { get; set; }

        /// <summary>
        /// Latitude da coordenada
        /// </summary>
        public int Latitude { get; set; }

        /// <summary>
        /// Longitude da coordenada
        /// </summary>
        public int Longitude { get; set; }

        #endregion
    }
}
