/*
 * Serializable line code together with its coordinate list.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class HistoricoExecucaoFCVEnlancesQuery
    {
        public int CodigoLinha { get; set; }
        public IEnumerable<HistoricoExecucaoFCVEnlancesLatLongQuery> Coordenadas { get; set; }

        public HistoricoExecucaoFCVEnlancesQuery()
        {
            // Starts with an empty list, so Coordenadas is not null unless it is reassigned.
            Coordenadas = new List<HistoricoExecucaoFCVEnlancesLatLongQuery>();
        }
    }
}
