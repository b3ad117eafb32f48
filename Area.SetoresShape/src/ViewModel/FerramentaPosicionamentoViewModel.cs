/*
 * Posicionamento tool descriptor with constant names and an untyped Data payload. Its Icone value
 * combines the route icon class with sidebar-btn-disabled.
 */
namespace Area.SetoresShape.ViewModel
{
    public class FerramentaPosicionamentoViewModel
    {
        public string Template { get { return "template-posicionamento"; } }
        public string ViewModelKnockout { get { return "FerramentaPosicionamento"; } }

        public string FerramentaId { get { return "FerramentaPosicionamento"; } }

        public string Nome { get { return "Posicionamento"; } }
        public string Titulo { get { return "Posicionamento"; } }
        public string NomeBotao { get { return "Posicionamento"; } }

        public object Data  { get; set; }

        public string Icone { get { return "icon-route sidebar-btn-disabled"; } }

    }
}
