using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Dominio.DemandaTarefa.ObjetoValor;

namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Pairs the demand grid data with the filter state that goes with it.
    /// </summary>
    public class GridDemandaViewModel
    {
        public GridDalnolia<GridDemanda> Data { get; set; }
        public FiltroDalnolia<GridDemanda> Filtro { get; set; }
    }
}
