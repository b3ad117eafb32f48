/*
 * Holds only an optional scheduled departure time.
 */
using System;

namespace Dominio.Terminais.ObjetoValor
{
    public class LinhaTerminalOP
    {
        public DateTime? SaidaPrevista { get; set; }
    }
}
