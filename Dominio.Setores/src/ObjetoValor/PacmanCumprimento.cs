/*
 * Pairs a sector code with its Cumprido text.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class PacmanCumprimento
    {
        public int CodigoSetor { get; set; }

        public string Cumprido { get; set; }
    }
}
