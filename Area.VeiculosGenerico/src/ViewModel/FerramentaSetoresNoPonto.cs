namespace Area.VeiculosGenerico.ViewModel
{
    /// <summary>
    /// Ferramenta que mostra os setores de um ponto do mapa.
    /// </summary>
    public class FerramentaSetoresNoPonto
    {
        public string Template { get { return "template-setores-no-ponto"; } }

        public string ViewModelKnockout { get { return "FerramentaSetoresNoPonto"; } }

        public string FerramentaId { get { return "FerramentaSetoresNoPonto"; } }

        public string Nome { get { return "Setores no Ponto"; } }

        public string Titulo { get { return "Setores no Ponto"; } }
    }
}
