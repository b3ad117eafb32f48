/*
 * Treats two vehicle-linked operations as equal when they share CodigoOperacao, so Distinct with
 * Instance keeps one entry per operation whatever their other fields hold.
 */
using System.Collections.Generic;
using Dominio.VeiculosGenerico.ObjetoValor;

namespace Dominio.VeiculosGenerico.Especificacao.Comparadores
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
