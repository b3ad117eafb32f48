/*
 * Serializable pair linking an RFID reading to a user string.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class BatidaRFID
    {
        public string RFID { get; set; }
        public string Usuario { get; set; }
    }
}
