/*
 * Carries per-sector Pacman counts, TotalPacmans and PacmansQueimados, as plain integers.
 */
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class PacmanQuery
    {
        public int CodigoSetor { get; set; }

        public Int32 TotalPacmans { get; set; }

        public Int32 PacmansQueimados { get; set; }
    }
}
