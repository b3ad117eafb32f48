using Dominio.VeiculosGenerico.ObjetoValor;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta das referências e clientes da operação do veículo.
    /// </summary>
    public class FerramentaReferencias
    {
        public string Template { get { return "template-referencias"; } }

        public string ViewModelKnockout { get { return "FerramentaReferencias"; } }

        /// <summary>
        /// This is a literal id, not taken from IdentificadoresFerramentas.
        /// </summary>
        public string FerramentaId { get { return "FerramentaReferencias"; } }

        public string Nome { get { return "Referências"; } }

        public string Titulo { get { return "Referências"; } }

        /// <summary>
        /// The payload is settable and null until a caller assigns it, unlike the fixed descriptive
        /// properties.
        /// </summary>
        public Referencias Data { get; set; }
    }
}
