using Area.Comum.Enumeradores;
using Area.Comum.MetodosExtensao;
using Resources;

namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta de busca do histórico de posições do veículo.
    /// </summary>
    public class FerramentaBuscaHistorico
    {
        /// <summary>
        /// Template and ViewModelKnockout are the same literals the client-side Knockout code must
        /// use, so rename them on both sides together.
        /// </summary>
        public string Template { get { return "template-busca-historico"; } }

        public string ViewModelKnockout { get { return "FerramentaBuscaHistorico"; } }

        public string FerramentaId { get { return IdentificadoresFerramentas.FerramentaHistorico.GetDescricao(); } }

        public string Nome { get { return Resources.VeiculosGenerico.FerramentaHistoricoNome; } }

        /// <summary>
        /// Title reuses the name resource, so it always equals Nome. A distinct title needs its own
        /// resource entry.
        /// </summary>
        public string Titulo { get { return Resources.VeiculosGenerico.FerramentaHistoricoNome; } }
    }
}
