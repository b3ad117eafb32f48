/*
 * Minimal record pairing a CodigoDemanda with a free-text Motivo, keyed by Codigo.
 */
using Contexto.DemandaTarefa.Tipos;

namespace Contexto.DemandaTarefa.Entidades
{
    public class DemandaLog
    {
        public int Codigo { get; set; }
        public int CodigoDemanda { get; set; }
        public string Motivo { get; set; }
    }
}
