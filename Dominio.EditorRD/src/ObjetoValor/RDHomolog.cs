/*
 * Identifies one RD for batch homologation by its code and origin.
 */
using Dominio.EditorRD.Enumeradores;

namespace Dominio.EditorRD.ObjetoValor
{
    public class RDHomolog
    {
        public int Codigo { get; set; }
        public TipoOrigem TipoOrigem { get; set; }
    }
}
