/*
 * Carries one sector's lateness: the sector code, the expected date and time, and the delay
 * amount.
 */
using System;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    public class NotificacaoSetoresEmAtraso
    {
        public int CodigoSetor { get; set; }
        public DateTime DataHoraPrevista { get; set; }
        public int TempoAtraso { get; set; }
    }
}
