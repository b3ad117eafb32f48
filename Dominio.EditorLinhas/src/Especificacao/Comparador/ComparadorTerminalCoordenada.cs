using Dominio.EditorLinhas.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.EditorLinhas.Especificacao.Comparador
{
    /// <summary>
    /// Two terminals count as equal when CodigoGrupoEntidade matches, and the hash is taken from
    /// CodigoGrupoEntidade. A null argument throws.
    /// </summary>
    public class ComparadorTerminalCoordenada : IEqualityComparer<TerminalOV>
    {
        public static readonly ComparadorTerminalCoordenada Instance = new ComparadorTerminalCoordenada();

        public bool Equals(TerminalOV x, TerminalOV y)
        {
            return x.CodigoGrupoEntidade == y.CodigoGrupoEntidade;
        }

        public int GetHashCode(TerminalOV obj)
        {
            return obj.CodigoGrupoEntidade.GetHashCode();
        }
    }
}
