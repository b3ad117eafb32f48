/*
 * Equality and hashing for Forma by Codigo alone, exposed through one shared static Instance;
 * other fields are ignored.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorForma : IEqualityComparer<Forma> {
		public static readonly ComparadorForma Instance = new ComparadorForma();
		public bool Equals(Forma x, Forma y) => x.Codigo.Equals(y.Codigo);

		public int GetHashCode(Forma obj) => obj.Codigo.GetHashCode();
	}
}
