/*
 * Carries a start and end date; nothing checks their order.
 */
using System;

namespace Dominio.EditorRD.ObjetoValor
{
    public class FiltroData
    {
        public DateTime DataIni { get; set; }
        public DateTime DataFim { get; set; }
    }
}
