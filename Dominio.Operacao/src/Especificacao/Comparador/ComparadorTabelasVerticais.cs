/*
 * Equates TabelasVerticais entries by CodigoGrupo alone and hashes the same field, so entries in
 * one group collapse into one.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorTabelasVerticais : IEqualityComparer<TabelasVerticais> {
		public static readonly ComparadorTabelasVerticais Instance = new ComparadorTabelasVerticais();
		public bool Equals(TabelasVerticais x, TabelasVerticais y) => x.CodigoGrupo == y.CodigoGrupo;

		public int GetHashCode(TabelasVerticais obj) => obj.CodigoGrupo.GetHashCode();
	}
}
