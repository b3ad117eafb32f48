/*
 * Wraps a sequence of DispositivoOV items together with a separately set QtdDispositivos count.
 */
using System.Collections.Generic;

namespace Dominio.Terminais.ObjetoValor
{
    public class DispositivoGrid
    {
        public IEnumerable<DispositivoOV> Dispositivos { get; set; }
        public int QtdDispositivos { get; set; }
    }
}
