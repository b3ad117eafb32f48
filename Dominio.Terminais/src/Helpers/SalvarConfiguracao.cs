/*
 * Tracks panel codes whose configuration save is pending. NovoPainel adds a code, ValidaInstalacao
 * tells whether it is still listed, and Salvo removes one occurrence, all under _lock on the one
 * shared instance.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Terminais.Helpers
{
    public class SalvarConfiguracao
    {
        private static SalvarConfiguracao _instance;
        private List<int> configuracaoPainel = new List<int>();
        private object _lock = new object();

        public static SalvarConfiguracao Instance()
        {
            // The instance is created lazily on the first call.
            _instance = _instance == null ? new SalvarConfiguracao() : _instance;
            return _instance;
        }

        public void NovoPainel(int codigoPainel)
        {
            lock (_lock)
            {
                configuracaoPainel.Add(codigoPainel);
            }
        }

        public bool ValidaInstalacao(int codigoPainel)
        {
            lock (_lock)
            {
                return configuracaoPainel.Any(x => x == codigoPainel);
            }
        }

        public void Salvo(int codigoPainel)
        {
            lock (_lock)
            {
                configuracaoPainel.Remove(codigoPainel);
            }
        }
    }
}
