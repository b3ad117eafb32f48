/*
 * One non-nullable integer latitude and longitude point, belonging to the SetorArea given by
 * CodigoArea.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class SetorAreaCoordenada
    {
        public int Codigo { get; set; }
        public int CodigoArea { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public virtual SetorArea SetorArea { get; set; }
    }
}
