/*
 * Two equality comparers for ItemSelecionavel keyed on Text: one exact and ordinal, one
 * case-insensitive through ToLower. Each hashes the same form it compares, so items that compare
 * equal land in the same bucket.
 */
using Dominio.Comum.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.Comum.Especificacao.Comparador
{
    public class ComparadorItemSelecionavelText : IEqualityComparer<ItemSelecionavel>
    {
        public static readonly ComparadorItemSelecionavelText Instance = new ComparadorItemSelecionavelText();

        public bool Equals(ItemSelecionavel x, ItemSelecionavel y)
        {
            return x.Text.Equals(y.Text);
        }

        public int GetHashCode(ItemSelecionavel obj)
        {
            return obj.Text.GetHashCode();
        }
    }

    public class ComparadorItemSelecionavelTextValue : IEqualityComparer<ItemSelecionavel>
    {
        public static readonly ComparadorItemSelecionavelTextValue Instance = new ComparadorItemSelecionavelTextValue();

        public bool Equals(ItemSelecionavel x, ItemSelecionavel y)
        {
            // ToLower uses the current culture, so "Rota A" and "rota a" compare equal; both Text
            // values must be non-null.
            return x.Text.ToLower() == y.Text.ToLower();
        }

        public int GetHashCode(ItemSelecionavel obj)
        {
            // Hashing the lowered text keeps equal items on equal hash codes.
            return obj.Text.ToLower().GetHashCode();
        }
    }
}
