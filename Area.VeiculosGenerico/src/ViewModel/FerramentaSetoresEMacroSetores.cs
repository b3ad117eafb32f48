using Dominio.VeiculosGenerico.ObjetoValor;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta dos setores e macrossetores do usuário.
    /// </summary>
    public class FerramentaSetoresEMacroSetores
    {
        public string Template { get { return "template-setores-macrosetores"; } }

        public string ViewModelKnockout { get { return "FerramentaSetoresEMacroSetores"; } }

        /// <summary>
        /// The id is a literal equal to the class name, not an enum description.
        /// </summary>
        public string FerramentaId { get { return "FerramentaSetoresEMacroSetores"; } }

        public string Nome { get { return "Setores e Macrossetores"; } }

        public string Titulo { get { return "Setores e Macrossetores"; } }

        /// <summary>
        /// This is the only settable member. It stays null until a caller assigns it.
        /// </summary>
        public SetoresEMacroSetores Data { get; set; }
    }
}
