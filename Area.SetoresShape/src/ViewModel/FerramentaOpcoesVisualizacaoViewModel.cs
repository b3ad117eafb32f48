/*
 * Descriptor for the Opções de Visualização tool, with constant names and an untyped Data. Its
 * Icone string carries two CSS classes: the icon and sidebar-btn-disabled.
 */
namespace Area.SetoresShape.ViewModel
{
    public class FerramentaOpcoesVisualizacaoViewModel
    {
        public string Template { get { return "template-opcao-visualizacao"; } }
        public string ViewModelKnockout { get { return "FerramentaOpcoesVisualizacao"; } }

        public string FerramentaId { get { return "FerramentaOpcoesVisualizacao"; } }

        public string Nome { get { return "Opções de Visualização"; } }
        public string Titulo { get { return "Opções de Visualização"; } }
        public string NomeBotao { get { return "Opções de Visualização"; } }

        public object Data  { get; set; }

        public string Icone { get { return "icon-eye sidebar-btn-disabled"; } }

    }
}
