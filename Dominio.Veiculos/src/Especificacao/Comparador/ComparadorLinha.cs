/*
 * Equality for Linha by Codigo alone, so two instances with the same code count as one in hash
 * sets or Distinct. Instance is a shared comparer.
 */
using Contexto.Veiculos.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.Veiculos.Especificacao.Comparador
{
    public class ComparadorLinha : IEqualityComparer<Linha>
    {
        public static readonly ComparadorLinha Instance = new ComparadorLinha();

        public bool Equals(Linha x, Linha y)
        {
            return x.Codigo.Equals(y.Codigo);
        }

        public int GetHashCode(Linha obj)
        {
            return obj.Codigo.GetHashCode();
        }
    }
}
