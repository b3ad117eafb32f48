/*
 * Pairs a list of registration ids with one ConteudoGenerico payload.
 */
using System.Collections.Generic;

namespace InfraEstrutura.ObjetoValor
{
    public class GCMReference
    {
        public List<string> registration_ids { get; set; }
        public ConteudoGenerico data { get; set; }
    }
}
