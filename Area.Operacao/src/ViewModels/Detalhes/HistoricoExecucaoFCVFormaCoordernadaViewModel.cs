/*
 * Copies one shape coordinate from a history query, keeping its integer latitude and longitude and
 * its Sequencia position within the shape.
 */
using Dominio.Operacao.ObjetoValor;
using System.Web;

namespace Area.Operacao.ViewModels.Detalhes
{
    public class HistoricoExecucaoFCVFormaCoordernadaViewModel
    {
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        public int Sequencia { get; set; }

        public HistoricoExecucaoFCVFormaCoordernadaViewModel(HistoricoExecucaoFCVFormaCoordernadaQuery query)
        {
            Latitude = query.Latitude;
            Longitude = query.Longitude;
            Sequencia = query.Sequencia;
        }
    }
}
