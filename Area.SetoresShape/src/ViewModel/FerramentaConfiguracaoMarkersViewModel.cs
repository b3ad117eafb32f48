/*
 * Pairs constant identifiers with a ConfiguracaoMarker Data payload. The constants are a template
 * name, a Knockout view-model name, a tool id, three identical display labels and an icon CSS
 * class.
 */
using Dominio.SetoresShape.ObjetoValor;

namespace Area.SetoresShape.ViewModel
{
    public class FerramentaConfiguracaoMarkersViewModel
    {
        public string Template { get { return "template-configuracao-markers"; } }
        public string ViewModelKnockout { get { return "FerramentaConfiguracaoMarkers"; } }

        public string FerramentaId { get { return "FerramentaConfiguracaoMarkers"; } }

        public string Nome { get { return "Configurações - Markers"; } }
        public string Titulo { get { return "Configurações - Markers"; } }
        public string NomeBotao { get { return "Configurações - Markers"; } }

        public ConfiguracaoMarker Data { get; set; }

        public string Icone { get { return "icon-location"; } }
    }
}
