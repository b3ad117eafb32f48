/*
 * Serializable point whose latitude, longitude and sequence can each be absent.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class Coordenada
    {
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public int? Sequencia { get; set; }
    }
}
