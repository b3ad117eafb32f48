using System.Collections.Generic;

namespace Dominio.DemandaTarefa.Especificacao.Comparadores
{
    /// <summary>
    /// Drops repeated positions for the same vehicle, for example with Distinct. Two positions
    /// count as equal when the vehicle matches, so Distinct keeps each vehicle's first position.
    /// </summary>
    public class ComparadorVeiculoPosicao : IEqualityComparer<Dominio.DemandaTarefa.ObjetoValor.VeiculoPosicao>
    {
        public static readonly ComparadorVeiculoPosicao Instance = new ComparadorVeiculoPosicao();

        public bool Equals(Dominio.DemandaTarefa.ObjetoValor.VeiculoPosicao x, Dominio.DemandaTarefa.ObjetoValor.VeiculoPosicao y)
        {
            return x.CodigoVeiculo == y.CodigoVeiculo;
        }
        /// <summary>
        /// The hash uses only the vehicle code, so all positions of one vehicle share a bucket and
        /// Equals decides between them.
        /// </summary>
        public int GetHashCode(Dominio.DemandaTarefa.ObjetoValor.VeiculoPosicao obj)
        {
            return obj.CodigoVeiculo.GetHashCode();
        }
    }
}
