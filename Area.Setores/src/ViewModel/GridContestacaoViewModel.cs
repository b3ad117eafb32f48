/*
 * Holds the grid data and its filter for contestation rows, both typed on the same
 * GridSetoresContestacao row class.
 */
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Dominio.Setores.ObjetoValor;
using System.Web;

namespace Area.Setores.ViewModel
{
    public class GridContestacaoViewModel
    {
        public GridDalnolia<GridSetoresContestacao> Data { get; set; }
        public FiltroDalnolia<GridSetoresContestacao> Filtro { get; set; }

    }
}
