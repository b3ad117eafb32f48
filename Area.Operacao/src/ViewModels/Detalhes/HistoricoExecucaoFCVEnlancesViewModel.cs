/*
 * Pairs a line code with its coordinate view models, built from an enlace history query.
 */
using Dominio.Operacao.ObjetoValor;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class HistoricoExecucaoFCVEnlancesViewModel
    {
        public int CodigoLinha { get; set; }
        public IEnumerable<HistoricoExecucaoFCVEnlancesLatLongViewModel> Coordenadas { get; set; }

        public HistoricoExecucaoFCVEnlancesViewModel(HistoricoExecucaoFCVEnlancesQuery query)
        {
            CodigoLinha = query.CodigoLinha;
            // The projection is deferred, so a new LatLong view model is created for each
            // coordinate every time Coordenadas is enumerated.
            Coordenadas = query.Coordenadas.Select(x => new HistoricoExecucaoFCVEnlancesLatLongViewModel(x)).AsEnumerable();
        }
    }
}
