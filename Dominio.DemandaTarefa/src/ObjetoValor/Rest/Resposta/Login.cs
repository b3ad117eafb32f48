/*
 * Response pairing a session token string with a Fiscal.
 */
using System;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class Login
    {
        public String TokenSessao { get; set; }
        public Fiscal Fiscal { get; set; }
    }
}
