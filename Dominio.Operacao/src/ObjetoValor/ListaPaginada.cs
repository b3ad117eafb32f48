/*
 * Pairs one page of items with a total count that is supplied separately, so Total need not equal
 * Fcvs.Count.
 */
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    public class ListaPaginada<T>
    {
        public int Total { get; private set; }
        public List<T> Fcvs;

        public ListaPaginada(List<T> source, int total)
        {
            Total = total;
            Fcvs = source;
        }
    }
}
