/*
 * Device status report: GSM and GPS flags, app version number, description text and timestamp.
 */
using System;

namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class Status
    {
        public Boolean GSM { get; set; }
        public Boolean GPS { get; set; }
        public int VersaoApp { get; set; }
        public String Descricao { get; set; }
        public DateTime DataHora { get; set; }
    }
}
