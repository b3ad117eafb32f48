/*
 * One history line of an RD, with the date held as a string.
 */
namespace Dominio.EditorRD.ObjetoValor
{
    public class RDHistorico
    {
        public string Data { get; set; }

        public string NomeUsuario { get; set; }

        public string DescricaoStatusRD { get; set; }
    }
}
