/*
 * Tool descriptor whose identifiers say ConfiguracaoShape while its labels read Rotacionar Mapa.
 * It has constant template, Knockout view-model, tool id and icon names, three identical labels
 * and an untyped Data payload.
 */
namespace Area.SetoresShape.ViewModel
{
    public class FerramentaConfiguracaoShapeViewModel
    {
        public string Template { get { return "template-configuracao-shape"; } }
        public string ViewModelKnockout { get { return "FerramentaConfiguracaoShape"; } }

        public string FerramentaId { get { return "FerramentaConfiguracaoShape"; } }

        public string Nome { get { return "Rotacionar Mapa"; } }
        public string Titulo { get { return "Rotacionar Mapa"; } }
        public string NomeBotao { get { return "Rotacionar Mapa"; } }

        public object Data  { get; set; }

        public string Icone { get { return "icon-rotacionar"; } }

    }
}
