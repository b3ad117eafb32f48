/*
 * Compares LinhaDE by Codigo plus, depending on x, Identificador and Descricao; hashing Codigo
 * alone fits every branch.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorLinhaDE : IEqualityComparer<LinhaDE> {
		public static readonly ComparadorLinhaDE Instance = new ComparadorLinhaDE();

		public bool Equals(LinhaDE x, LinhaDE y) {
			// The branch is picked from x alone: a blank description with an identifier compares
			// code and identifier, an identifier with a description compares all three, otherwise
			// code only.
			if (string.IsNullOrWhiteSpace(x.Descricao) && !string.IsNullOrWhiteSpace(x.Identificador))
				return x.Codigo.Equals(y.Codigo) && x.Identificador.Equals(y.Identificador);
			else
				if (!string.IsNullOrWhiteSpace(x.Identificador))
				return x.Codigo.Equals(y.Codigo) && x.Identificador.Equals(y.Identificador) && x.Descricao.Equals(y.Descricao);
			else return x.Codigo.Equals(y.Codigo);
		}

		public int GetHashCode(LinhaDE obj) => obj.Codigo.GetHashCode();
	}
}
