/*
 * Compares alarm event codes by plain integer equality, the same as the default int comparer.
 * Instance gives one shared stateless object.
 */
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.Especificacao.Comparadores
{
    public class ComparadorDescricaoAlarmeEvento : IEqualityComparer<int>
    {
        public static readonly ComparadorDescricaoAlarmeEvento Instance = new ComparadorDescricaoAlarmeEvento();
        public bool Equals(int x, int y)
        {
            return x == y;
        }

        public int GetHashCode(int obj)
        {
            return obj.GetHashCode();
        }
    }
}
