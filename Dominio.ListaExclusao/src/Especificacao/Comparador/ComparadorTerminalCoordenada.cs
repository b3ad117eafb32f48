/*
 * Equality comparer that treats two ProjetoTerminalCoordenada values as equal whenever their
 * Codigo matches, ignoring every other field; the hash uses Codigo alone, so it stays consistent
 * with Equals.
 */
using Dominio.ListaExclusao.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.Especificacao.Comparador
{
    public class ComparadorTerminalCoordenada : IEqualityComparer<ProjetoTerminalCoordenada>
    {
        public bool Equals(ProjetoTerminalCoordenada x, ProjetoTerminalCoordenada y)
        {
            return x.Codigo == y.Codigo;
        }

        public int GetHashCode(ProjetoTerminalCoordenada obj)
        {
            return obj.Codigo.GetHashCode();
        }

        /// <summary>
        /// Holds no state, so one shared instance serves all callers.
        /// </summary>
        public static readonly ComparadorTerminalCoordenada Instance = new ComparadorTerminalCoordenada();
    }
}
