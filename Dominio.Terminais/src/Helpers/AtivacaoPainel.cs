/*
 * Tracks panel codes whose installation is pending. Codes added by NovoPainel are reported by
 * ValidaInstalacao until Instalado removes one occurrence, all under _lock.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Terminais.Helpers
{
    public class AtivacaoPainel
    {
        /// <summary>
        /// The static initializer creates the instance once, so Instance() returns the same object
        /// on every call.
        /// </summary>
        private static readonly AtivacaoPainel _instance = new AtivacaoPainel();
        private List<int> painelInstalando = new List<int>();
        private object _lock = new object();

        public static AtivacaoPainel Instance()
        {
            return _instance;
        }

        public void NovoPainel(int codigoPainel)
        {
            lock (_lock)
            {
                painelInstalando.Add(codigoPainel);
            }
        }

        public bool ValidaInstalacao(int codigoPainel)
        {
            lock (_lock)
            {
                return painelInstalando.Any(x => x == codigoPainel);
            }
        }

        public void Instalado(int codigoPainel)
        {
            lock (_lock)
            {
                painelInstalando.Remove(codigoPainel);
            }
        }
    }
}
