/*
 * Minimal line record with a code and string-typed deleted and active flags.
 */
namespace Contexto.Terminais.Entidades
{
    public class Linha
    {
        public int Codigo { get; set; }

        public string Apagado { get; set; }

        public string Ativo { get; set; }
    }
}
