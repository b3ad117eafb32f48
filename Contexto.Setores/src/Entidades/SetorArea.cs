using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Polygon area belonging to a sector, built from its coordinates.
    /// </summary>
    [Serializable]
    public class SetorArea
    {
        #region Propriedades

        /// <summary>
        ///     Código da área
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        ///     Código do setor
        /// </summary>
        public int CodigoSetor { get; set; }

        /// <summary>
        ///     Descrição da área
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Área foi gerada apartir da mineração 
        /// </summary>
        public string Minerado { get; set; }

        /// <summary>
        /// Latitude do centro da área para ser usado na busca de KM por aproximação de área. 
        /// </summary>
        public int? Latitude { get; set; }

        /// <summary>
        /// Longitude do centro da área para ser usado na busca de KM por aproximação de área. 
        /// </summary>
        public int? Longitude { get; set; }

        #endregion

        #region Navegacao

        /// <summary>
        ///     Setor
        /// </summary>
        public virtual Setor Setor { get; set; }
        
        /// <summary>
        /// Coordenadas da área.
        /// </summary>
        public virtual ICollection<SetorAreaCoordenada> Coordenadas { get; set; }

        #endregion
    }
}
