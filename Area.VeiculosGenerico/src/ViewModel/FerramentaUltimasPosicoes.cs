using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta das últimas posições do veículo.
    /// </summary>
    public class FerramentaUltimasPosicoes
    {
        public string Template { get { return "template-ultimas-posicoes"; } }

        public string ViewModelKnockout { get { return "FerramentaUltimasPosicoes"; } }

        /// <summary>
        /// The id follows the enum member's description.
        /// </summary>
        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaUltimasPosicoes.GetDescricao(); } }

        public string Nome { get { return Resources.VeiculosGenerico.FerramentaUltimasPosicoesNome; } }

        /// <summary>
        /// Title reuses the name resource, so it always equals Nome. A separate title needs its own
        /// resource entry.
        /// </summary>
        public string Titulo { get { return Resources.VeiculosGenerico.FerramentaUltimasPosicoesNome; } }
    }
}
