/*
 * Records a panel status change with its device and update time.
 */
using System;

namespace Dominio.Terminais.ObjetoValor
{
    public class EventoPaineis
    {
        public int CodigoPainel { get; set; }
        public DateTime DataAtualizacao { get; set; }
        public int Status { get; set; }
        public int CodigoDispositivo { get; set; }
    }
}
