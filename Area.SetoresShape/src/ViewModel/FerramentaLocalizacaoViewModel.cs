/*
 * Localização tool descriptor with constant template, view-model, id, label and icon names and an
 * untyped Data payload. It also has a settable Visivel flag that the other tool descriptors shown
 * lack.
 */
namespace Area.SetoresShape.ViewModel
{
    public class FerramentaLocalizacaoViewModel
    {
        public string Template { get { return "template-localizacao"; } }
        public string ViewModelKnockout { get { return "FerramentaLocalizacao"; } }

        public string FerramentaId { get { return "FerramentaLocalizacao"; } }

        public string Nome { get { return "Localização"; } }
        public string Titulo { get { return "Localização"; } }
        public string NomeBotao { get { return "Localização"; } }

        public object Data  { get; set; }

        public string Icone { get { return "icon-location"; } }

        public bool Visivel { get; set; }
    }
}
