/*
 * Serializable key pairing an integer FCV code with a GUID string.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class ChaveFcvOP
    {
        public int CodigoFCV { get; set; }
        public string GuidFCV { get; set; }
    }
}
