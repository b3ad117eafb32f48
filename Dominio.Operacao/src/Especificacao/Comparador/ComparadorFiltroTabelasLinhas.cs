/*
 * Treats two table-line filters as equal when both line and table identifiers match; the hash adds
 * both identifiers' hashes, so equal pairs always hash alike.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorFiltroTabelasLinhas : IEqualityComparer<FiltroTabelasLinhas> {
		public static readonly ComparadorFiltroTabelasLinhas Instance = new ComparadorFiltroTabelasLinhas();
		public bool Equals(FiltroTabelasLinhas x, FiltroTabelasLinhas y) => x.IdentificadorLinha == y.IdentificadorLinha && x.IdentificadorTabela == y.IdentificadorTabela;

		public int GetHashCode(FiltroTabelasLinhas obj) => obj.IdentificadorLinha.GetHashCode() + obj.IdentificadorTabela.GetHashCode();
	}
}
