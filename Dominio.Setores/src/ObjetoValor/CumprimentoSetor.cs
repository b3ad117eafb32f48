/*
 * Pairs a code and description with a sequence of Pacman records, which may be any IEnumerable.
 */
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class CumprimentoSetor
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public IEnumerable<Pacman> Pacmans { get; set; }
    }
}
