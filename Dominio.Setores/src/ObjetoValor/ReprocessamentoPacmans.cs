/*
 * Pairs the codes of completed sectors with the pacman records to reprocess.
 */
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class ReprocessamentoPacmans
    {
        public List<int> SetoresRealizados { get; set; }
        public List<Pacman> Pacmans { get; set; }
    }
}
