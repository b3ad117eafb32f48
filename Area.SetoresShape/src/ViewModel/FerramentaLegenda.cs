/*
 * Declares the Legenda tool descriptor, with constant names and an untyped Data, and
 * GridDetalhesViewModel. GridDetalhesViewModel identifies itself by ModuloId rather than
 * FerramentaId and carries a GridDalnolia of VeiculoItemGrid rows.
 */
namespace Area.SetoresShape.ViewModel
{
    public class FerramentaLegenda
    {
        public string Template { get { return "template-legenda"; } }
        public string ViewModelKnockout { get { return "FerramentaLegenda"; } }

        public string FerramentaId { get { return "FerramentaLegenda"; } }

        public string Nome { get { return "Legenda"; } }
        public string Titulo { get { return "Legenda"; } }
        public string NomeBotao { get { return "Legenda"; } }

        public object Data { get; set; }

        public string Icone { get { return "icon-info"; } }

    }
}

namespace Area.SetoresShape.ViewModel
{
    public class GridDetalhesViewModel
    {
        public string Template { get { return "grid-veiculos-detalhes-tpl"; } }
        public string ViewModelKnockout { get { return "GridDetalhesViewModel"; } }

        public string ModuloId { get { return "GridDetalhesViewModel"; } }

        public string Titulo { get { return "Grid Detalhes"; } }

        /// <summary>
        /// A typed grid payload, unlike the object Data of the tool descriptors.
        /// </summary>
        public Aplicacao.Geral.Componente.Grid.GridDalnolia<Dominio.SetoresShape.ObjetoValor.VeiculoItemGrid> Data { get; set; }
    }
}
