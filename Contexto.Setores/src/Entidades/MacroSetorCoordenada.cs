/*
 * One integer latitude and longitude point that belongs to a macro sector through
 * CodigoMacroSetor.
 */
namespace Contexto.Setores.Entidades
{
    public class MacroSetorCoordenada
    {
        public int Codigo { get; set; }

        public int CodigoMacroSetor { get; set; }

        public int Latitude { get; set; }

        public int Longitude { get; set; }
    }
}
