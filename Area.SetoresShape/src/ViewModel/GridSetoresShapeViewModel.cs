/*
 * Grid module descriptor pairing a GridDalnolia of VeiculoItemGrid rows with a FiltroDalnolia over
 * the same type.
 */
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Area.Comum.Enumeradores;
using InfraEstrutura;
using Dominio.SetoresShape.ObjetoValor;

namespace Area.SetoresShape.ViewModel
{
    public class GridSetoresShapeViewModel
    {
        public string Template { get { return "grid-veiculos-shape-tpl"; } }
        public string ViewModelKnockout { get { return "GridSetoresShapeViewModel"; } }

        /// <summary>
        /// Computed on every read from the Detalhes entry of IdentificadoresModulos through the
        /// Descricao extension.
        /// </summary>
        public string ModuloId { get { return IdentificadoresModulos.Detalhes.Descricao(); } }

        public string Titulo { get { return "Grid Setores Shape"; } }

        public GridDalnolia<VeiculoItemGrid> Data { get; set; }

        public FiltroDalnolia<VeiculoItemGrid> Filtro { get; set; }
    }
}
