/*
 * Groups Linha records by Descricao and Identificador together, ignoring code; the hash sums both
 * strings' hashes, and a null in either field throws.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorLinhasOrigens : IEqualityComparer<Linha> {
		public static readonly ComparadorLinhasOrigens Instance = new ComparadorLinhasOrigens();
		public bool Equals(Linha x, Linha y) => x.Descricao.Equals(y.Descricao) && x.Identificador.Equals(y.Identificador);

		public int GetHashCode(Linha obj) => obj.Descricao.GetHashCode() + obj.Identificador.GetHashCode();
	}
}
