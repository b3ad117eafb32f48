/*
 * Serializable LinhaEnlace that adds four integer tolerances, for early and late arrival and for
 * early and late departure.
 */
using System;
using Contexto.Operacao.Entidades;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class LinhaEnlaceOP : LinhaEnlace
    {
        public int ToleranciaChegadaAdiantadaInt { get; set; }
        public int ToleranciaChegadaAtrasadaInt { get; set; }
        public int ToleranciaSaidaAdiantadaInt { get; set; }
        public int ToleranciaSaidaAtrasadaInt { get; set; }
    }
}
