/*
 * Message body read by ProcessEventsAreaSombra; its position, DistanciaPercentual and
 * DataHoraUltimoPontoComDiferenca are copied into each PosicaoAtualizacao it sends.
 */
using System;

namespace RalriLio.AreaSombra.dto
{
    public class AreaSombraDTO
    {
        public int CodigoFCV { get; set; }

        public int CodigoEnlace { get; set; }

        public double DistanciaPercentual { get; set; }

        public DateTime DataHora { get; set; }

        public int Latitude { get; set; }

        public int Longitude { get; set; }

        public DateTime DataHoraUltimoPontoComDiferenca { get; set; }

        public DateTime DataHoraUltimoPontoSemDiferenca { get; set; }
    }
}
