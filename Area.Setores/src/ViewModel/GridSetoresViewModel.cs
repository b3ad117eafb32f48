/*
 * Holds the grid data and filter for GridSetores rows. It also carries a list of sector codes and
 * two untyped values, SetoresVeiculos and CorSetores, passed through as object.
 */
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Dominio.Setores.ObjetoValor;
using System.Collections.Generic;
using System.Web;

namespace Area.Setores.ViewModel
{
    public class GridSetoresViewModel
    {
        public GridDalnolia<GridSetores> Data { get; set; }
        public FiltroDalnolia<GridSetores> Filtro { get; set; }
        public List<int> CodigoSetores { get; set; }
        public object SetoresVeiculos { get; set; }
        public object CorSetores { get; set; }

    }
}
