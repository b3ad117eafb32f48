using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Dominio.Terminais.ObjetoValor;

namespace Area.Terminais.ViewModel
{
    /// <summary>
    /// One page of the panels grid, the filter built over all panels and the filtered total.
    /// </summary>
    public class PaineisViewModel
    {
        public GridDalnolia<PainelAdministrativo> Grid { get; set; }

        public FiltroDalnolia<PainelAdministrativo> Filtro { get; set; }

        public int QuantidadeTotal { get; set; }
    }
}
