namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta que liga e desliga o envio em tempo real do veículo.
    /// </summary>
    public class FerramentaTempoReal
    {
        public string Template { get { return "template-tempo-real"; } }

        public string ViewModelKnockout { get { return "FerramentaTempoReal"; } }

        public string FerramentaId { get { return "FerramentaTempoReal"; } }

        public string Nome { get { return "Tempo Real"; } }

        public string Titulo { get { return "Tempo Real"; } }
    }
}
