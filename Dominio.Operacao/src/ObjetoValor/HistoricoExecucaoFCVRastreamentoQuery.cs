/*
 * Serializable integer coordinate pair of one tracking point.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class HistoricoExecucaoFCVRastreamentoQuery
    {
        public int Longitude { get; set; }
        public int Latitude { get; set; }
    }
}
