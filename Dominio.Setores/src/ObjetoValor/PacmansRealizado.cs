/*
 * Pairs a CodigoSetorRealizado code with the Pacman records that go with it.
 */
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class PacmansRealizado
    {
        public IEnumerable<Pacman> Pacmans { get; set; }
                
        public int CodigoSetorRealizado { get; set; }
    }
}
