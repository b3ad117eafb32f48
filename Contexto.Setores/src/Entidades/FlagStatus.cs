/*
 * Links a status code to a flag code, with an Apagado string flag.
 */
namespace Contexto.Setores.Entidades
{
    public class FlagStatus
    {
        public int Codigo { get; set; }

        public int CodigoStatus { get; set; }

        public int CodigoFlag { get; set; }

        public string Apagado { get; set; }
    }
}
