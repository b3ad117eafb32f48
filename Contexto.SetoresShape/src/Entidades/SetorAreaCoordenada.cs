namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// One vertex of a sector area, in millionths of a degree.
    /// </summary>
    public class SetorAreaCoordenada
    {
        public int Codigo { get; set; }
        public int CodigoArea { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
    }
}
