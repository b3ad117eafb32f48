/*
 * Holds one status sample for the session in CodigoSessao, with GSM and GPS integers and an int
 * VersaoApp, unlike the string one in FiscolAppSessao.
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
