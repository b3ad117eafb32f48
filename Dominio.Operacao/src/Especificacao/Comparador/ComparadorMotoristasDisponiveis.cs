/*
 * Treats available drivers as the same when their Identificador values are equal by ==, hashing
 * that property too, so duplicates by identifier collapse in distinct or set use.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorMotoristasDisponiveis : IEqualityComparer<MotoristaDisponivelOperacao> {
		public static readonly ComparadorMotoristasDisponiveis Instance = new ComparadorMotoristasDisponiveis();
		public bool Equals(MotoristaDisponivelOperacao x, MotoristaDisponivelOperacao y) => x.Identificador == y.Identificador;

		public int GetHashCode(MotoristaDisponivelOperacao obj) => obj.Identificador.GetHashCode();
	}
}
