/*
 * A user's view of one sector: optional code, contestation status and the scheduled dates.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class SetorUsuario
    {
        public int? CodigoSetor { get; set; }
        public Contexto.Setores.Tipos.StatusContestacao Contestacao { get; set; }
        public IEnumerable<DateTime> Agenda { get; set; }
    }
}
