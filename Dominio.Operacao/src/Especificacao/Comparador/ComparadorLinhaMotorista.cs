/*
 * Matches driver lines by Matricula for distinct or lookup use.
 */
using System.Collections.Generic;
using Contexto.Operacao.Entidades;
namespace Dominio.Operacao.Especificacao.Comparador {
	public class ComparadorLinhaMotorista : IEqualityComparer<LinhaMotorista> {
		public static readonly ComparadorLinhaMotorista Instance = new ComparadorLinhaMotorista();
		/// <summary>
		/// Any null record or null Matricula is unequal, even two null ones, while GetHashCode
		/// gives 0 for a null Matricula.
		/// </summary>
		public bool Equals(LinhaMotorista x, LinhaMotorista y) {
			if (x == null || y == null || x.Matricula == null || y.Matricula == null)
				return false;

			return x.Matricula.Equals(y.Matricula);
		}

		public int GetHashCode(LinhaMotorista obj) {
			if (obj.Matricula == null)
				return 0;

			return obj.Matricula.GetHashCode();
		}
	}
}
