/*
 * Copies the integer longitude and latitude of one tracking point from a history query into a view
 * model.
 */
using Dominio.Operacao.ObjetoValor;
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class HistoricoExecucaoFCVRastreamentoViewModel
    {
        public int Longitude { get; set; }
        public int Latitude { get; set; }

        public HistoricoExecucaoFCVRastreamentoViewModel(HistoricoExecucaoFCVRastreamentoQuery query) 
        {
            Longitude = query.Longitude;
            Latitude = query.Latitude;
        }
    }
}
