/*
 * Treats LinhaTerminal rows as the same when CodigoGrupoEntidade matches, hashing that field, so
 * rows differing in times or flags still count as duplicates.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorLinhaTerminal : IEqualityComparer<LinhaTerminal> {
		public static readonly ComparadorLinhaTerminal Instance = new ComparadorLinhaTerminal();
		public bool Equals(LinhaTerminal x, LinhaTerminal y) => x.CodigoGrupoEntidade.Equals(y.CodigoGrupoEntidade);

		public int GetHashCode(LinhaTerminal obj) => obj.CodigoGrupoEntidade.GetHashCode();
	}
}
