/*
 * Treats two vehicle control-group entries as equal when their CodigoGrupoControle matches, so
 * LINQ set operations such as Distinct collapse entries of the same group. Both arguments must be
 * non-null.
 */
using Dominio.SetoresShape.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.SetoresShape.Especificacao.Comparadores
{
    public class ComparadorGrupoControleVeiculo : IEqualityComparer<GrupoControleVeiculo>
    {
        #region Atributos
        public static readonly ComparadorGrupoControleVeiculo Instance = new ComparadorGrupoControleVeiculo();
        #endregion

        public bool Equals(GrupoControleVeiculo x, GrupoControleVeiculo y)
        {
            return x.CodigoGrupoControle == y.CodigoGrupoControle;
        }

        public int GetHashCode(GrupoControleVeiculo obj)
        {
            return obj.CodigoGrupoControle.GetHashCode();
        }
    }
}
