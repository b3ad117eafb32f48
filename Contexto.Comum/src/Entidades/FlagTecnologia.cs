/*
 * Plain record pairing a code with an optional integer Tipo.
 */
namespace Contexto.Comum.Entidades
{
    public class FlagTecnologia
    {
        public int Codigo { get; set; }
        public int? Tipo { get; set; }
    }
}
