using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Ferramenta das opções de visualização do mapa nos detalhes do veículo.
    /// </summary>
    public class FerramentaOpcoesVisualizacao
    {
        public string Template { get { return "tool-opcoes-visualizacao-tpl"; } }

        /// <summary>
        /// The string must match the view model name the template is bound to. Nothing here checks
        /// it.
        /// </summary>
        public string ViewModelKnockout { get { return "FerramentaOpcoesVisualizacaoViewModel"; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaOpcoesVisualizacao.GetDescricao(); } }

        public string Nome { get { return ResourcesVeiculos.FerramentaVisualizacaoNome; } }

        /// <summary>
        /// Titulo reuses the Nome resource, so the title and the name always show the same text.
        /// </summary>
        public string Titulo { get { return ResourcesVeiculos.FerramentaVisualizacaoNome; } }
    }
}
