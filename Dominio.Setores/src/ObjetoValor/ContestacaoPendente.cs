/*
 * Holds a date together with a list of SetoresContestacao entries.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class ContestacaoPendente
    {
        public DateTime Data { get; set; }
        public List<SetoresContestacao> Setores { get; set; }
    }
}
