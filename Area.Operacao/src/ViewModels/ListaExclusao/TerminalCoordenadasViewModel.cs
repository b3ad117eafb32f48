/*
 * Holds one terminal shape coordinate as double latitude and longitude plus an optional sequence.
 */
using System.Web;
using Contexto.Operacao.Entidades;

namespace Area.Operacao.ViewModels.ListaExclusao
{
    public class TerminalCoordenadasViewModel
    {
        private Dominio.ListaExclusao.ObjetoValor.ProjetoTerminalCoordenada item;
        private TerminalCoordenadasViewModel itemTerminal;

        public TerminalCoordenadasViewModel(Dominio.ListaExclusao.ObjetoValor.ProjetoTerminalCoordenada item)
        {
            this.item = item;
            // A missing latitude or longitude becomes 0, so the coordinate is always numeric while
            // Sequencia stays nullable.
            Latitude = item.Latitude.HasValue ? item.Latitude.Value : 0;
            Longitude = item.Longitude.HasValue ? item.Longitude.Value : 0;
            Sequencia = item.Sequencia;
        }

        public TerminalCoordenadasViewModel(TerminalCoordenadasViewModel item)
        {
            // Copies the values of another coordinate, as TerminalViewModel does when it copies a
            // terminal.
            itemTerminal = item;
            Latitude = item.Latitude;
            Longitude = item.Longitude;
            Sequencia = item.Sequencia;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int? Sequencia { get; set; }
    }
}
