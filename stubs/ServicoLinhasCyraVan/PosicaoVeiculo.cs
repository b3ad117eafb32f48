// Part of the stand-in for the CyraVan line service: one position a vehicle sent (RASTREAMENTO_HISTORICO).
using System;

namespace ServicoLinhasCyraVan
{
    public class PosicaoVeiculo
    {
        public int Codigo { get; set; }
        public int CodigoVeiculo { get; set; }
        public DateTime DataHora { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public int Velocidade { get; set; }
    }
}
