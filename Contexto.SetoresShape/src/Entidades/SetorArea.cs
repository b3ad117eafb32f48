using System.Collections.Generic;

namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// Polygon area of a sector; its outline is the list of coordinates.
    /// </summary>
    public class SetorArea
    {
        public int Codigo { get; set; }
        public int CodigoSetor { get; set; }
        public string Descricao { get; set; }
        public string Minerado { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }

        public virtual Setor Setor { get; set; }
        public virtual ICollection<SetorAreaCoordenada> Coordenadas { get; set; }
    }
}
