/*
 * Treats two selectable items as equal when their Text matches ignoring case and their Value is
 * equal.
 */
using System.Collections.Generic;
using Dominio.VeiculosGenerico.ObjetoValor;

namespace Dominio.VeiculosGenerico.Especificacao.Comparadores
{
    public class ComparadorItemSelecionavelTextValue : IEqualityComparer<ItemSelecionavel>
    {
        public static readonly ComparadorItemSelecionavelTextValue Instance = new ComparadorItemSelecionavelTextValue();

        public bool Equals(ItemSelecionavel x, ItemSelecionavel y)
        {
            return x.Text.ToLower() == y.Text.ToLower() && x.Value.Equals(y.Value);
        }

        public int GetHashCode(ItemSelecionavel obj)
        {
            // The hash uses only the lowercased Text, so items that are equal always share a hash,
            // as "Ab" and "aB" do.
            return obj.Text.ToLower().GetHashCode();
        }
    }
}
