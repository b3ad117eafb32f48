/*
 * Holds two lists of reference types, one for references and one for clients.
 */
using System.Collections.Generic;


namespace Dominio.Setores.ObjetoValor
{
    public class Referencias
    {
        public List<TiposReferencias> Referencia { get; set; }
        public List<TiposReferencias> Cliente { get; set; }
    }
}
