/*
 * Tracks device codes whose installation is in progress in one shared in-memory list. NovoPainel
 * adds a code, ValidaInstalacao reports whether it is present, and Instalado removes it, each
 * under _lock.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Terminais.Helpers
{
    public class AtivacaoDispositivo
    {
        private static AtivacaoDispositivo _instance;
        private List<int> dispositivoInstalando = new List<int>();
        private object _lock = new object();

        public static AtivacaoDispositivo Instance()
        {
            _instance =_instance==null? new AtivacaoDispositivo():_instance;
            return _instance;
        }

        public void NovoPainel(int codigoDispositivo)
        {
            lock (_lock)
            {
                // Duplicates are kept. Instalado removes one occurrence per call, so a code added
                // twice stays pending until it has been removed twice.
                dispositivoInstalando.Add(codigoDispositivo);
            }
        }

        public bool ValidaInstalacao(int codigoDispositivo)
        {
            lock (_lock)
            {
                return dispositivoInstalando.Any(x => x == codigoDispositivo);
            }
        }

        public void Instalado(int codigoDispositivo)
        {
            lock (_lock)
            {
                dispositivoInstalando.Remove(codigoDispositivo);
            }
        }
    }
}
