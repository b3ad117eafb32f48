/*
 * Integer latitude and longitude of one link coordinate.
 */
namespace Dominio.Operacao.ObjetoValor
{
    public class HistoricoExecucaoFCVEnlancesLatLongQuery
    {
        public int Latitude { get; set; }
        public int Longitude { get; set; }
    }
}
