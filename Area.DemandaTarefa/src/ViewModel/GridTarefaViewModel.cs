using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Dominio.DemandaTarefa.ObjetoValor;

namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Pairs the task grid data with the filter state that goes with it.
    /// </summary>
    public class GridTarefaViewModel
    {
        public GridDalnolia<GridTarefa> Data { get; set; }
        public FiltroDalnolia<GridTarefa> Filtro { get; set; }
    }
}
