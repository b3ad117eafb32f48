/*
 * Serializable pair of planned and realized trip counts, as floats.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class ViagensFCV
    {
        public float ViagensPrevistas { get; set; }

        public float ViagensRealizadas { get; set; }
       
    }
}
