using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta de busca de localidades (endereço, setor, referência).
    /// </summary>
    public class FerramentaLocalizacao
    {
        public string Template { get { return "template-localizacao"; } }

        public string ViewModelKnockout { get { return "FerramentaLocalizacao"; } }

        /// <summary>
        /// The id comes from the enum member's description, so editing that description changes
        /// this value.
        /// </summary>
        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaLocalizacao.GetDescricao(); } }

        /// <summary>
        /// Name and title are hard-coded text, not taken from Resources like the other tools.
        /// </summary>
        public string Nome { get { return "Localização"; } }

        public string Titulo { get { return "Localização"; } }
    }
}
