/*
 * Treats two ItemSelecionavel as equal when their Text matches ignoring case; the hash is
 * lowercased the same way, so equal items share a hash.
 */
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.Veiculos.Especificacao.Comparador
{
    public class ComparadorItemSelecionavelTextValue : IEqualityComparer<ItemSelecionavel>
    {
        public static readonly ComparadorItemSelecionavelTextValue Instance = new ComparadorItemSelecionavelTextValue();

        public bool Equals(ItemSelecionavel x, ItemSelecionavel y)
        {
            // ToLower uses the current culture. A null item or a null Text throws.
            return x.Text.ToLower() == y.Text.ToLower();
        }

        public int GetHashCode(ItemSelecionavel obj)
        {
            return obj.Text.ToLower().GetHashCode();
        }
    }
}
