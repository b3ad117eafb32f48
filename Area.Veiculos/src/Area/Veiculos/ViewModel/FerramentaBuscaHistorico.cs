using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.Veiculos.ViewModel
{
    /// <summary>
    /// Ferramenta de busca do histórico de posições do veículo nos detalhes.
    /// </summary>
    public class FerramentaBuscaHistorico
    {
        /// <summary>
        /// Template and ViewModelKnockout are plain string keys. Nothing here checks them against
        /// what they name, so a rename must be made on both sides.
        /// </summary>
        public string Template { get { return "tool-busca-historico-tpl"; } }

        public string ViewModelKnockout { get { return "FerramentaBuscaHistoricoViewModel"; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaHistorico.GetDescricao(); } }

        public string Nome { get { return ResourcesVeiculos.FerramentaHistoricoNome; } }

        /// <summary>
        /// Titulo reuses the Nome resource, so the title and the name always show the same text.
        /// </summary>
        public string Titulo { get { return ResourcesVeiculos.FerramentaHistoricoNome; } }
    }
}
