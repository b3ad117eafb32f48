using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Ferramenta de posicionamento do mapa no veículo nos detalhes.
    /// </summary>
    public class FerramentaPosicionamento
    {
        public string Template { get { return "tool-posicionamento-tpl"; } }

        /// <summary>
        /// The string must match the view model name the template is bound to. Nothing here checks
        /// it.
        /// </summary>
        public string ViewModelKnockout { get { return "FerramentaPosicionamentoViewModel"; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaPosicionamento.GetDescricao(); } }

        public string Nome { get { return ResourcesVeiculos.FerramentaPosicionamentoNome; } }

        /// <summary>
        /// Titulo reuses the Nome resource, so the title and the name always show the same text.
        /// </summary>
        public string Titulo { get { return ResourcesVeiculos.FerramentaPosicionamentoNome; } }
    }
}
