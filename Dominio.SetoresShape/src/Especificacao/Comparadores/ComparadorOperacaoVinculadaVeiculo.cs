/*
 * Compares linked-operation entries by CodigoOperacao alone, for hashing collections or LINQ set
 * operations. The shared Instance holds no state, so one copy serves every caller; arguments must
 * be non-null.
 */
using Dominio.SetoresShape.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.SetoresShape.Especificacao.Comparadores
{
    public class ComparadorOperacaoVinculadaVeiculo : IEqualityComparer<OperacaoVinculadaVeiculo>
    {
        public static readonly ComparadorOperacaoVinculadaVeiculo Instance = new ComparadorOperacaoVinculadaVeiculo();
        public bool Equals(OperacaoVinculadaVeiculo x, OperacaoVinculadaVeiculo y)
        {
            return x.CodigoOperacao == y.CodigoOperacao;
        }

        public int GetHashCode(OperacaoVinculadaVeiculo obj)
        {
            return obj.CodigoOperacao.GetHashCode();
        }
    }
}
