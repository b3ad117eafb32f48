/*
 * Looser than ComparadorVeiculo: vehicles match by Codigo alone, ignoring Identificador, with the
 * hash on the same field.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorVeiculos : IEqualityComparer<Veiculo> {
		public static readonly ComparadorVeiculos Instance = new ComparadorVeiculos();
		public bool Equals(Veiculo x, Veiculo y) => x.Codigo == y.Codigo;

		public int GetHashCode(Veiculo obj) => obj.Codigo.GetHashCode();
	}
}
