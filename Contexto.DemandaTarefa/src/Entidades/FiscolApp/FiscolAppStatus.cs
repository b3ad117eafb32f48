/*
 * Status row tied to a CodigoSessao. It holds integer GSM and GPS values, the app version as an
 * int, a description and a timestamp.
 */
using System;

namespace Contexto.DemandaTarefa.Entidades.FiscolApp
{
    public class FiscolAppStatus
    {
        public int Codigo { get; set; }
        public int CodigoSessao { get; set; }
        public int GSM { get; set; }
        public int GPS { get; set; }
        public int VersaoApp { get; set; }
        public string Descricao { get; set; }
        public DateTime DataHora { get; set; }
    }
}
