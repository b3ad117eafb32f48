using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta das opções de visualização do mapa de detalhes.
    /// </summary>
    public class FerramentaOpcoesVisualizacao
    {
        public string Template { get { return "template-opcoes-visualizacao"; } }

        public string ViewModelKnockout { get { return "FerramentaOpcoesVisualizacao"; } }

        /// <summary>
        /// The id is the enum member's description, so editing that description changes this value
        /// too.
        /// </summary>
        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaOpcoesVisualizacao.GetDescricao(); } }

        public string Nome { get { return Resources.VeiculosGenerico.FerramentaVisualizacaoNome; } }

        /// <summary>
        /// Title reuses FerramentaVisualizacaoNome, the same resource as Nome, so both always show
        /// identical text.
        /// </summary>
        public string Titulo { get { return Resources.VeiculosGenerico.FerramentaVisualizacaoNome; } }
    }
}
