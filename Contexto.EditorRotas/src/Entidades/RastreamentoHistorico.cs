/*
 * Plain data record for one vehicle position sample, with time, coordinates and speed all stored
 * as nullable integers or dates.
 */
using System;

namespace Contexto.EditorRotas.Entidades
{
    public class RastreamentoHistorico
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime? DataHora { get; set; }
        public int? Longitude { get; set; }
        public int? Latitude { get; set; }
        public int? Velocidade { get; set; }
    }
}
