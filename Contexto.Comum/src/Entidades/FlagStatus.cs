/*
 * Plain link between a status code and a flag code, with a string Apagado flag.
 */
namespace Contexto.Comum.Entidades
{
    public class FlagStatus
    {
        public int Codigo { get; set; }
        public int CodigoStatus { get; set; }
        public int CodigoFlag { get; set; }
        public string Apagado { get; set; }
    }
}
