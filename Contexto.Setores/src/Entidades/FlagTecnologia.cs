/*
 * Holds a flag's optional vector position and optional type code.
 */
namespace Contexto.Setores.Entidades
{
    public class FlagTecnologia
    {
        public int Codigo { get; set; }
        
        public int? PosicaoVetor { get; set; }
     
        public int? Tipo { get; set; }
    }
}
