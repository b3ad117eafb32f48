/*
 * Holds a group code, a description and a string code.
 */
using Dominio.Terminais.Enumeradores;

namespace Dominio.Terminais.ObjetoValor
{
    public class Tabelas
    {
        public int CodigoGrupo { get; set; }
        public string Descricao { get; set; }
        public string Codigo { get; set; }
    }
}
