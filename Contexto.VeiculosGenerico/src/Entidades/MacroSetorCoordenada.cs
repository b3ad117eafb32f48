/*
 * Single integer latitude/longitude point belonging to a macro sector, linked to it by
 * CodigoMacroSetor.
 */
namespace Contexto.VeiculosGenerico.Entidades
{
    public class MacroSetorCoordenada
    {
        public int Codigo { get; set; }
        public int CodigoMacroSetor { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
    }
}
