/*
 * Plain record of a flag type: code, Identificador string and string Apagado flag.
 */
namespace Contexto.Comum.Entidades
{
    public class FlagTipo
    {
        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public string Apagado { get; set; }
    }
}
