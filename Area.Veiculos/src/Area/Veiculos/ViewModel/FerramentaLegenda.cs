using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Ferramenta da legenda do sinótico de veículos.
    /// </summary>
    public class FerramentaLegenda
    {
        /// <summary>
        /// Template and ViewModelKnockout are plain string keys. Nothing here checks them, so
        /// renaming the template or view model needs the same change here.
        /// </summary>
        public string Template { get { return "tool-legenda-tpl"; } }

        public string ViewModelKnockout { get { return "FerramentaLegendaViewModel"; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaLegenda.GetDescricao(); } }

        public string Nome { get { return ResourcesVeiculos.FerramentaLegendaNome; } }

        /// <summary>
        /// Unlike the detail tools, the legend has its own title and button-name resources,
        /// separate from Nome.
        /// </summary>
        public string Titulo { get { return ResourcesVeiculos.FerramentaLegendaTitulo; } }

        public string NomeBotao { get { return ResourcesVeiculos.FerramentaLegendaNomeBotao; } }
    }
}
