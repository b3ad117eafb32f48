/*
 * Tempo Real tool descriptor: constant template, view-model, id, label and hourglass icon names,
 * plus an untyped Data payload.
 */
namespace Area.SetoresShape.ViewModel
{
    public class FerramentaTempoRealViewModel
    {
        public string Template { get { return "template-tempo-real"; } }
        public string ViewModelKnockout { get { return "FerramentaTempoReal"; } }

        public string FerramentaId { get { return "FerramentaTempoReal"; } }

        public string Nome { get { return "Tempo Real"; } }
        public string Titulo { get { return "Tempo Real"; } }
        public string NomeBotao { get { return "Tempo Real"; } }

        public object Data  { get; set; }

        public string Icone { get { return "icon-hourglass"; } }

    }
}
