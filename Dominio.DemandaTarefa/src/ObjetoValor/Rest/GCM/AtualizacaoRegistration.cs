/*
 * Pairs a registration token string with an accompanying date and time value.
 */
using System;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.GCM
{
    public class AtualizacaoRegistration
    {
        public String Token { get; set; }

        public DateTime Data { get; set; }
    }
}
