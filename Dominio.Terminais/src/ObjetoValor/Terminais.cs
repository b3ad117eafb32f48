/*
 * Holds a group code, a description, a string code and a terminal string.
 */
using Dominio.Terminais.Enumeradores;

namespace Dominio.Terminais.ObjetoValor
{
    public class Terminais
    {
        public int CodigoGrupo { get; set; }
        public string Descricao { get; set; }
        public string Codigo { get; set; }
        public string Terminal { get; set; }
    }
}
