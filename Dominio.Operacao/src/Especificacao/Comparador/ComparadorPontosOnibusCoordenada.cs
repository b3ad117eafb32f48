/*
 * Deduplicates bus stop coordinates by CodigoGrupoEntidade: two points with the same group code
 * are equal whatever their coordinates, and the hash uses only that code.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorPontosOnibusCoordenada : IEqualityComparer<PontosOnibusCoordenadas> {
		public static readonly ComparadorPontosOnibusCoordenada Instance = new ComparadorPontosOnibusCoordenada();
		public bool Equals(PontosOnibusCoordenadas x, PontosOnibusCoordenadas y) => x.CodigoGrupoEntidade == y.CodigoGrupoEntidade;

		public int GetHashCode(PontosOnibusCoordenadas obj) => obj.CodigoGrupoEntidade.GetHashCode();
	}
}
