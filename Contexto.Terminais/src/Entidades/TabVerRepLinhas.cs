/*
 * Places a line into a group by code, with a string deleted flag.
 */
namespace Contexto.Terminais.Entidades
{
    public class TabVerRepLinhas
    {
        public int Codigo { get; set; }

        public int CodigoLinha { get; set; }

        public string Apagado { get; set; }

        public int CodigoGrupo { get; set; }
    }
}
