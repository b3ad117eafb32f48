using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta de posicionamento do mapa no veículo.
    /// </summary>
    public class FerramentaPosicionamento
    {
        public string Template { get { return "template-posicionamento"; } }

        public string ViewModelKnockout { get { return "FerramentaPosicionamento"; } }

        /// <summary>
        /// The id follows the enum member's description, not the class name.
        /// </summary>
        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaPosicionamento.GetDescricao(); } }

        public string Nome { get { return Resources.VeiculosGenerico.FerramentaPosicionamentoNome; } }

        /// <summary>
        /// Title reuses FerramentaPosicionamentoNome, so it always equals Nome. A distinct title
        /// needs its own resource entry.
        /// </summary>
        public string Titulo { get { return Resources.VeiculosGenerico.FerramentaPosicionamentoNome; } }
    }
}
