/*
 * Compares LinhaDE values by code, plus Identificador and Descricao depending on which of them x
 * has. The hash uses only Codigo.
 */
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.Veiculos.Especificacao.Comparador
{
    public class ComparadorLinhaDE : IEqualityComparer<LinhaDE>
    {
        public static readonly ComparadorLinhaDE Instance = new ComparadorLinhaDE();

        public bool Equals(LinhaDE x, LinhaDE y)
        {
            // The branch is chosen from x alone. A blank Descricao with an Identificador compares
            // code and identifier. A non-blank Identificador with a Descricao also compares
            // Descricao. No Identificador compares code only. For example, x with code 1,
            // identifier "A" and a blank description equals y with 1, "A", "B".
            if (string.IsNullOrWhiteSpace(x.Descricao) && !string.IsNullOrWhiteSpace(x.Identificador))
                return x.Codigo.Equals(y.Codigo) && x.Identificador.Equals(y.Identificador);
            else if (!string.IsNullOrWhiteSpace(x.Identificador))
                return x.Codigo.Equals(y.Codigo) && x.Identificador.Equals(y.Identificador) && x.Descricao.Equals(y.Descricao);
            else
                return x.Codigo.Equals(y.Codigo);
        }

        public int GetHashCode(LinhaDE obj)
        {
            return obj.Codigo.GetHashCode();
        }
    }
}
