namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Ferramenta de camadas do mapa (macro setores, regiões, setores, bairros e veículos); cada
    /// camada carrega seus dados pelas ações Carregar...Camada do DemandaController.
    /// </summary>
    public class FerramentaCamadaViewModel
    {
        public string Template { get { return "template-camadas"; } }
        public string ViewModelKnockout { get { return "FerramentaCamada"; } }

        public string FerramentaId { get { return "FerramentaCamada"; } }

        public string Nome { get { return "Camadas"; } }
        public string Titulo { get { return "Camadas"; } }
        public string NomeBotao { get { return "Camadas"; } }

        public string Icone { get { return "icon-layers"; } }
    }
}
