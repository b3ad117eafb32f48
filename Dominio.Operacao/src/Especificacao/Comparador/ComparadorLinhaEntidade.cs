/*
 * Treats LinhaEntidade records as equal when CodigoGrupoEntidade matches, hashing that same field;
 * one shared static Instance serves all callers.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorLinhaEntidade : IEqualityComparer<LinhaEntidade> {
		public static readonly ComparadorLinhaEntidade Instance = new ComparadorLinhaEntidade();
		public bool Equals(LinhaEntidade x, LinhaEntidade y) => x.CodigoGrupoEntidade.Equals(y.CodigoGrupoEntidade);

		public int GetHashCode(LinhaEntidade obj) => obj.CodigoGrupoEntidade.GetHashCode();
	}
}
