using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Ferramenta das últimas posições do veículo nos detalhes.
    /// </summary>
    public class FerramentaUltimasPosicoes
    {
        public string Template { get { return "tool-ultimas-posicoes-tpl"; } }

        /// <summary>
        /// The string must match the view model name the template is bound to. Nothing here checks
        /// it.
        /// </summary>
        public string ViewModelKnockout { get { return "FerramentaUltimasPosicoesViewModel"; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaUltimasPosicoes.GetDescricao(); } }

        public string Nome { get { return ResourcesVeiculos.FerramentaUltimasPosicoesNome; } }

        /// <summary>
        /// Titulo reuses the Nome resource, so the title and the name always show the same text.
        /// </summary>
        public string Titulo { get { return ResourcesVeiculos.FerramentaUltimasPosicoesNome; } }
    }
}
