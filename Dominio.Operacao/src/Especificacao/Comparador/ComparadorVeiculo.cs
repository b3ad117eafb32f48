/*
 * Equates vehicles by Codigo and Identificador but hashes Codigo only, which stays consistent
 * because equal vehicles always share a code.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorVeiculo : IEqualityComparer<Veiculo> {
		public static readonly ComparadorVeiculo Instance = new ComparadorVeiculo();
		public bool Equals(Veiculo x, Veiculo y) => x.Codigo.Equals(y.Codigo) && x.Identificador.Equals(y.Identificador);

		public int GetHashCode(Veiculo obj) => obj.Codigo.GetHashCode();
	}
}
