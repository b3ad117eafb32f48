/*
 * Serializable bus stop with code, Guid, description, distance and percentage along the route, and
 * its coordinate list.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class PontoOnibusOP
    {
        public int Codigo { set; get; }
        public Guid Guid { set; get; }
        public string Descricao { set; get; }
        public double DistanciaPercentual { set; get; }
        public double Distancia { set; get; }
        public virtual List<PontosOnibusCoordenadas> Coordenadas { set; get; }
    }
}
