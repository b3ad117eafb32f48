/*
 * Equality comparer that treats two ItemSelecionavel as equal when their Value strings match, with
 * the shared Instance.
 */
using Dominio.Comum.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.Comum.Especificacao.Comparador
{
    public class ComparadorItemSelecionavel : IEqualityComparer<ItemSelecionavel>
    {
        public static readonly ComparadorItemSelecionavel Instance = new ComparadorItemSelecionavel();

        public bool Equals(ItemSelecionavel x, ItemSelecionavel y)
        {
            // x, y and x.Value must be non-null; the string comparison is ordinal and
            // case-sensitive.
            return x.Value.Equals(y.Value);
        }

        public int GetHashCode(ItemSelecionavel obj)
        {
            return obj.Value.GetHashCode();
        }
    }
}
