/*
 * Copies a query's integer latitude and longitude into a view model, one instance per coordinate
 * of an enlace history.
 */
using Dominio.Operacao.ObjetoValor;
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class HistoricoExecucaoFCVEnlancesLatLongViewModel
    {
        public HistoricoExecucaoFCVEnlancesLatLongViewModel(HistoricoExecucaoFCVEnlancesLatLongQuery query)
        {
            Latitude = query.Latitude;
            Longitude = query.Longitude;
        }

        public int Latitude { get; set; }
        public int Longitude { get; set; }
    }
}
